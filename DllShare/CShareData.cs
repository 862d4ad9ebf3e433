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

        // TODO(issue 4): サポートサイトのアドレス(設定から)
        public static string SupportWebAddress { get { return ""; } }

        // TODO(issue 4): 起動チェック
        public void OpenCheck() { }
    }
}
