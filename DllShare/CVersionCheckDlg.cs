/*
 * Asks the support site for a per-application version file, turns the reply into a message, and
 * shows it in a read-only text dialog. Check does both on the calling thread. CAutoVersionCheck
 * instead calls GetAnswer from a worker and ShowAnswer through the UI context. The NewVersion flag
 * separates a newer release from an up-to-date or failed check.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DllShare
{
    /// <summary>
    /// サポートサイトに最新バージョンを問い合わせ、その答えを表示するダイアログです。
    /// </summary>
    public class CVersionCheckDlg : Form
    {
        private CVersionCheckDlg(CShareData ShareData, string Answer)
        {
            TextBox TB_Answer = new TextBox();
            TB_Answer.Multiline = true;
            TB_Answer.ReadOnly = true;
            TB_Answer.ScrollBars = ScrollBars.Vertical;
            TB_Answer.Dock = DockStyle.Fill;
            TB_Answer.Text = Answer;
            Button B_OK = new Button();
            B_OK.Text = "OK";
            B_OK.DialogResult = DialogResult.OK;
            B_OK.Dock = DockStyle.Bottom;
            Controls.Add(TB_Answer);
            Controls.Add(B_OK);
            // The single OK button serves as both accept and cancel, so Enter and Esc each close
            // the dialog.
            AcceptButton = B_OK;
            CancelButton = B_OK;
            ActiveControl = B_OK;
            Text = ShareData.AppName + " バージョンアップチェック";
            Size = new Size(ShareData.Width, ShareData.Height);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }

        // バージョンアップチェック(問い合わせて答えを表示する)
        public static void Check(CShareData ShareData)
        {
            bool NewVersion;
            // The request runs on the calling thread, so the UI waits for it before the dialog
            // opens.
            ShowAnswer(ShareData, GetAnswer(ShareData, out NewVersion));
        }

        // 答えを表示する
        internal static void ShowAnswer(CShareData ShareData, string Answer)
        {
            using (CVersionCheckDlg Dlg = new CVersionCheckDlg(ShareData, Answer))
            {
                Dlg.ShowDialog();
            }
        }

        // サポートサイトのバージョンファイル(1行目が最新バージョン、2行目からがお知らせ)を読み、答えの文を返す
        public static string GetAnswer(CShareData ShareData, out bool NewVersion)
        {
            NewVersion = false;
            string[] Lines;
            Version Newest;
            try
            {
                HttpWebRequest Req = (HttpWebRequest)WebRequest.Create(
                    CShareData.SupportPage("version/" + Uri.EscapeDataString(ShareData.AppName) + ".txt"));
                Req.Timeout = 5000;
                using (WebResponse Res = Req.GetResponse())
                using (StreamReader Reader = new StreamReader(Res.GetResponseStream(), Encoding.UTF8))
                {
                    Lines = Reader.ReadToEnd().Replace("\r\n", "\n").Split('\n');
                }
                // Any failure lands in this catch and gives the no-response text. That includes
                // network errors, timeouts and a first line that isn't a version such as "1.2.3".
                Newest = new Version(Lines[0].Trim());
            }
            catch (Exception)
            {
                return "サポートサイトから応答がありませんでした。\r\nしばらくしてから、もう一度お試しください。";
            }

            // Version compares numerically field by field, so "1.10" is newer than "1.9". An
            // absent field counts as lower, so "1.2" is older than "1.2.0".
            if (Newest <= new Version(ShareData.Version))
            {
                return ShareData.AppName + " " + ShareData.Version + " は最新バージョンです。";
            }
            NewVersion = true;
            // The notice is every line after the first, joined again with CRLF and trimmed. A
            // one-line file gives an empty notice.
            return "新しいバージョン " + Newest + " が公開されています。(現在のバージョン " + ShareData.Version + ")\r\n"
                + "サポートページ: " + CShareData.SupportWebAddress + "\r\n\r\n"
                + string.Join("\r\n", Lines, 1, Lines.Length - 1).Trim();
        }
    }
}
