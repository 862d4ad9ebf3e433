using System.Windows.Forms;
using DllShare;
using Microsoft.Win32;
using Xunit;

public class DllShareTests
{
    [Fact]
    public void NumbersFromTextAreZeroWhenNoNumber()
    {
        Assert.Equal(0f, CFunction.ObjectToFloat("abc"));
        Assert.Equal(0, CFunction.ObjectToInt(""));
        Assert.Equal(-45.5f, CFunction.ObjectToFloat("-45.5"));
        Assert.Equal(1920, CFunction.ObjectToInt("1920"));
        Assert.Equal("", CFunction.ObjectToString(null));
    }

    [Fact]
    public void PictureFilesAreThoseOfTheOpenDialogs()
    {
        foreach (string name in new[] { "a.BMP", "b.jpg", "c.Jpeg", "d.gif", "e.TIF" })
            Assert.True(CFile.CheckPictureFile(name), name);
        foreach (string name in new[] { "a.png", "b.WPD", "c" })
            Assert.False(CFile.CheckPictureFile(name), name);
    }

    [Fact]
    public void ExtensionOpensWithTheRunningProgram()
    {
        CApp.ExtNameToAppSet(".WPD");
        string progId = (string)Registry.CurrentUser.OpenSubKey("Software\\Classes\\.WPD").GetValue("");
        string command = (string)Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + progId + "\\shell\\open\\command").GetValue("");
        Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command);
    }
}
