using System.Windows.Forms;

namespace DllShare
{
    // TODO(issue 4): バージョン情報ダイアログの基底クラス
    public class CVersionDlg : Form
    {
        protected PictureBox PB_Icon = new PictureBox();
        public void InitSet(CShareData ShareData) { }
        public static void ViewManual() { }
        public static void ErrorReportReq(CShareData ShareData) { }
    }

    // TODO(issue 4)
    public class CVersionCheckDlg : Form
    {
        public static void Check(CShareData ShareData) { }
    }

    // TODO(issue 4)
    public class CAutoVersionCheck
    {
        public static void Check(CShareData ShareData) { }
    }
}
