/*
 * Small helpers about the running application: its first argument, its per-user data folder, and a
 * per-user file association in the registry.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// 実行中のアプリケーションに関する共通処理です。
    /// </summary>
    public class CApp
    {
        // 起動時パラメーターの最初の引数(無ければ空)
        public static string GetCommandLineFirst()
        {
            string[] Args = Environment.GetCommandLineArgs();
            // Element 0 is the program itself, so index 1 is the first real argument.
            return Args.Length > 1 ? Args[1] : "";
        }

        // 実行中のアプリケーションのユーザー別データフォルダ
        public static string GetUserAppDataPath()
        {
            return Application.UserAppDataPath;
        }

        // 拡張子を実行中のアプリケーションで開くように、現在のユーザーのレジストリに登録する
        public static void ExtNameToAppSet(string ExtName)
        {
            // Writes two keys under HKCU\Software\Classes. The extension's default value names the
            // ProgId, and the ProgId's shell\open\command runs this executable with the opened
            // path in place of %1. The quotes keep paths that contain spaces as one argument.
            string ProgId = Application.ProductName + ExtName;
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + ExtName))
            {
                Key.SetValue("", ProgId);
            }
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + ProgId + "\\shell\\open\\command"))
            {
                Key.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
            }
        }
    }
}
