/*
 * Base form for the version dialog. The constructor places the icon, three labels and OK at fixed
 * pixel positions, and InitSet fills the labels from CShareData, so it must run before the dialog
 * is shown. Two static helpers open the support-site pages for the manual and for error reports.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// バージョン情報ダイアログの基底クラスです。アイコンは派生クラスが PB_Icon に設定します。
    /// </summary>
    public class CVersionDlg : Form
    {
        protected PictureBox PB_Icon = new PictureBox();
        private Label L_Name = new Label();
        private Label L_Date = new Label();
        private Label L_Copyright = new Label();
        private Button B_OK = new Button();

        public CVersionDlg()
        {
            PB_Icon.SetBounds(12, 12, 48, 48);
            PB_Icon.SizeMode = PictureBoxSizeMode.Zoom;
            L_Name.SetBounds(72, 12, 274, 20);
            // Uses a bold copy of the form's own font.
            L_Name.Font = new Font(Font, FontStyle.Bold);
            L_Date.SetBounds(72, 38, 274, 18);
            L_Copyright.SetBounds(72, 60, 274, 18);
            B_OK.SetBounds(271, 92, 75, 23);
            B_OK.Text = "OK";
            B_OK.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { PB_Icon, L_Name, L_Date, L_Copyright, B_OK });
            // OK is both accept and cancel, so Enter and Esc close the dialog with
            // DialogResult.OK.
            AcceptButton = B_OK;
            CancelButton = B_OK;
            ClientSize = new Size(358, 127);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        // 全共通設定(名前、バージョン、日付、著作権年)
        public void InitSet(CShareData ShareData)
        {
            Text = ShareData.AppName + " のバージョン情報";
            L_Name.Text = ShareData.AppName + "  Version " + ShareData.Version;
            L_Date.Text = "公開日: " + ShareData.Date;
            L_Copyright.Text = "Copyright (C) " + ShareData.CopyrightYear;
        }

        // 取扱説明書(サポートサイトのページを開く)
        public static void ViewManual()
        {
            Process.Start(CShareData.SupportPage("manual/"));
        }

        // 不具合報告(プログラム名とバージョンを付けて報告ページを開く)
        public static void ErrorReportReq(CShareData ShareData)
        {
            // Name and version go through EscapeDataString, so spaces, & or = in them can't break
            // the query string.
            Process.Start(CShareData.SupportPage("report/?app=" + System.Uri.EscapeDataString(ShareData.AppName)
                + "&version=" + System.Uri.EscapeDataString(ShareData.Version)));
        }
    }
}
