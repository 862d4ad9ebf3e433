/*
 * Stand-in for the Windows desktop wallpaper setting in user32.dll (SystemParametersInfo).
 * There is no Windows desktop on this machine: this small library keeps the wallpaper's path in
 * the file $HOME/.wallpaper-stub, so SPI_GETDESKWALLPAPER returns what SPI_SETDESKWALLPAPER set
 * last. Built by DllWallPaper/DllWallPaper.csproj as libuser32.so beside DllWallPaper.exe,
 * where Mono finds it for [DllImport("user32.dll")]. Other actions are not handled (returns 0).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SPI_SETDESKWALLPAPER 0x0014
#define SPI_GETDESKWALLPAPER 0x0073

static void stub_file(char *path, size_t size)
{
    const char *home = getenv("HOME");
    snprintf(path, size, "%s/.wallpaper-stub", home ? home : ".");
}

/* pvParam: the path (SET) or a buffer of uiParam characters (GET). */
int SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, char *pvParam, unsigned int fWinIni)
{
    char path[4096];
    FILE *fp;
    (void)fWinIni;
    if (pvParam == NULL)
        return 0;
    stub_file(path, sizeof path);
    if (uiAction == SPI_SETDESKWALLPAPER) {
        fp = fopen(path, "w");
        if (fp == NULL)
            return 0;
        fputs(pvParam, fp);
        fclose(fp);
        return 1;
    }
    if (uiAction == SPI_GETDESKWALLPAPER) {
        size_t n = 0;
        if (uiParam == 0)
            return 0;
        fp = fopen(path, "r");
        if (fp != NULL) {
            n = fread(pvParam, 1, uiParam - 1, fp);
            fclose(fp);
        }
        pvParam[n] = '\0';
        return 1;
    }
    return 0;
}
