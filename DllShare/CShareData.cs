/*
 * Carries the application name, version, date and dialog size to the shared dialogs and builds
 * support-site addresses from appSettings. It also stops a second running copy with a lock file.
 * OpenCheck keeps the locked stream in a static field, so the lock lasts as long as the process.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// アプリケーションのバージョン情報など、共通ダイアログが使うデータです。
    /// </summary>
    public class CShareData
    {
        public string AppName;
        public string Version;
        public string Date;
        public int CopyrightYear;
        public string DonateCode;
        public string ShopCode;
        public int StartUpMS;
        public int Width;
        public int Height;

        public CShareData(string _AppName, string _Version, string _Date, int _CopyrightYear,
            string _DonateCode, string _ShopCode, int _StartUpMS, int _Width, int _Height)
        {
            AppName = _AppName;
            Version = _Version;
            Date = _Date;
            CopyrightYear = _CopyrightYear;
            DonateCode = _DonateCode;
            ShopCode = _ShopCode;
            StartUpMS = _StartUpMS;
            Width = _Width;
            Height = _Height;
        }

        // 起動中であることを示すロックファイル(プロセスが終わると解放される)
        private static FileStream OpenLock;

        // サポートサイトのアドレス(実行中のプログラムの設定 appSettings の SupportWebAddress)
        public static string SupportWebAddress
        {
            get { return ConfigurationManager.AppSettings["SupportWebAddress"] ?? ""; }
        }

        // サポートサイトのページのアドレス
        internal static string SupportPage(string Page)
        {
            // Trailing slashes are trimmed, so exactly one slash separates the base address and
            // Page. With no setting, the result is "/" followed by Page.
            return SupportWebAddress.TrimEnd('/') + "/" + Page;
        }

        // 起動チェック(同じプログラムが既に起動していれば知らせて終了する)
        public void OpenCheck()
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Directory.CreateDirectory(Folder);
            // FileShare.ReadWrite lets a second copy open the file, so the byte lock decides
            // rather than the open. The name comes from AppName, so programs with different names
            // don't block each other.
            FileStream Lock = new FileStream(Path.Combine(Folder, AppName + ".lock"),
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                // 他のプロセスがロックしていれば例外になる
                Lock.Lock(0, 1);
                OpenLock = Lock;
            }
            catch (IOException)
            {
                // The stream that failed to lock is released before Exit ends the process with
                // code 0.
                Lock.Dispose();
                MessageBox.Show(AppName + " は既に起動しています。", AppName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }
        }
    }
}
