/*
 * Loads the CWallPaperBackup data, runs a simple-mode CWallPaper until it closes, and then saves
 * that data.
 */
using System;
using System.Windows.Forms;

namespace DllWallPaper
{
    // 壁紙作成をシンプルモードで起動する(最初の引数に .WPD を指定すると開く)
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            CWallPaperBackup.LoadFile();
            Application.Run(new CWallPaper());
            CWallPaperBackup.SaveFile();
        }
    }
}
