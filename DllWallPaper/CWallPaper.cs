/*
 * Composes a desktop wallpaper from pictures held by the PB_Picture control, and exports the
 * result as an image and, if wanted, as an editable .WPD file. It starts either in simple mode,
 * taking the first command-line argument as the file to load, or from a client form that supplies
 * a recommended folder and a start file. In both cases the file is loaded in the Shown handler,
 * after Init. Static fields (Open, WallPaperRecommendDir, ExtNameAppInitSet) are shared by every
 * instance. SystemParametersInfo reads and sets the desktop wallpaper, both when saving and for a
 * temporary preview that PreViewCloseReq undoes. Full-screen mode hands the control panel to a
 * CButtonView, and ViewTextSet sends text updates to whichever panel is active.
 */
using DllPicture;
using DllShare;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DllWallPaper
{
    public partial class CWallPaper : Form, IMultiPicture
    {

        /// <summary>
        /// オープンしているかのフラグ
        /// </summary>
        public static bool Open = false;

        /// <summary>
        /// 壁紙推奨デフォルトディレクトリ
        /// </summary>
        public static string WallPaperRecommendDir;
        /// <summary>
        /// 起動時パラメーターによる初期の開くファイル
        /// </summary>
        internal string InitOpenFile;
        /// <summary>
        /// 同じファイルに保存選択する為のネーム
        /// </summary>
        public string OpenWPDFileName;

        /// <summary>
        /// 拡張子とアプリケーションの関連付け済みかのフラグ
        /// </summary>
        internal static bool ExtNameAppInitSet = false;
        /// <summary>
        /// 初期化されているかのフラグ
        /// </summary>
        private bool Initialized;
        /// <summary>
        /// フルスクリーンモードかのフラグ
        /// </summary>
        private bool FullScreen;
        /// <summary>
        /// プレビュークローズアイテム
        /// </summary>
        private CPreViewClose PreViewClose;

        /// <summary>
        /// デスクトップ設定デスクトップ壁紙を取得する定数
        /// </summary>
        private const UInt32 SPI_GETDESKWALLPAPER = 0x0073;
        /// <summary>
        /// デスクトップ設定デスクトップ壁紙を設定する定数
        /// </summary>
        private const UInt32 SPI_SETDESKWALLPAPER = 0x0014;
        /// <summary>
        /// 設定変更をユーザプロファイルに保存する定数
        /// </summary>
        private const UInt32 SPIF_UPDATEINIFILE = 0x0001;
        /// <summary>
        /// 通知をすべてのウィンドウに送信する定数
        /// </summary>
        private const UInt32 SPIF_SENDWININICHANGE = 0x0002;

        /// <summary>
        /// クライアント起動側の変数ポインター
        /// </summary>
        private Form MainForm;
        /// <summary>
        /// ボタンビュー
        /// </summary>
        private CButtonView ButtonView;

        /// <summary>
        /// 壁紙作成ウィンドウ
        /// Windowsを指定するコンストラクタ
        /// シンプルモード
        /// </summary>
        public CWallPaper()
        {
            components = null;
            InitializeComponent();
            // Wheel events that reach the form itself are passed on to the picture control's own
            // wheel handler.
            MouseWheel += PB_Picture.PB_MainPicture_MouseWheel;

            // The file is only stored here; CWallPaper_Shown opens it after Init has set up the
            // picture control.
            InitOpenFile = CApp.GetCommandLineFirst();
            // Open is static, so one flag covers every window; CWallPaper_FormClosing clears it
            // again.
            Open = true;
        }

        /// <summary>
        /// 壁紙作成ウィンドウ
        /// Windowsを指定するコンストラクタ
        /// クライアント側から呼び出す場合
        /// </summary>
        /// <param name="_MainForm">クライアント側起動ポインター</param>
        /// <param name="_RecommendDir">初期のの推奨ディレクトリ</param>
        /// <param name="_InitOpenFile">初期の開くファイル名</param> 
        public CWallPaper(Form _MainForm, string _RecommendDir, string _InitOpenFile)
        {
            components = null;
            InitializeComponent();
            MouseWheel += PB_Picture.PB_MainPicture_MouseWheel;

            MainForm = _MainForm;
            // A null or empty folder keeps the static value already held, which may have been set
            // by an earlier window.
            if (!string.IsNullOrEmpty(_RecommendDir))
            {
                WallPaperRecommendDir = _RecommendDir;
            }
            // This may be null or empty, in which case CWallPaper_Shown opens nothing.
            InitOpenFile = _InitOpenFile;
            Open = true;
        }

        /// <summary>
        /// 壁紙作成オープン時の初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CWallPaper_Shown(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;

            // Init must run before OpenFile so that the picture control has its view size and
            // background color before a file is loaded into it.
            Init();

            if (!string.IsNullOrEmpty(InitOpenFile))
            {
                OpenFile(InitOpenFile);
            }
        }

        /// <summary>
        /// 壁紙作成画面の初期化
        /// </summary>
        private void Init()
        {
            PB_Picture.Init(this, CMultiPicture.ViewSize, CMultiPicture.ViewDIBBackColor);

            // The static flag makes the .WPD association run only once per process, however many
            // windows are opened; it is set before the call, so a failing call is not repeated.
            if (!ExtNameAppInitSet)
            {
                ExtNameAppInitSet = true;
                CApp.ExtNameToAppSet(".WPD");
            }

            ViewTextSet();
            // This is set last because CWallPaper_Resize ignores every resize until it is true, so
            // resizes raised before the first Shown leave the layout alone.
            Initialized = true;
        }

        /// <summary>
        /// 壁紙作成フォームを閉じる時のオープンフラグを切る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CWallPaper_FormClosing(object sender, FormClosingEventArgs e)
        {
            Open = false;
        }

        /// <summary>
        /// 保存されている編集用データファイルを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSMI_保存データ編集_Click(object sender, EventArgs e)
        {
            OpenFileDialog OFD = new OpenFileDialog()
            {
                Filter = "Image Files(*.WPD)|*.WPD",
                InitialDirectory = WallPaperRecommendDir
            };

            if (OFD.ShowDialog() == DialogResult.OK)
            {
                OpenFile(OFD.FileName);
            }
        }

        /// <summary>
        /// 保存画像編集用ファイルを開く処理
        /// </summary>
        /// <param name="FileName"></param>
        protected void OpenFile(string FileName)
        {
            // The check ignores case, so sea.WPD and sea.wpd are both loaded; only a loaded file
            // updates the recommended folder and OpenWPDFileName, which SaveWallPaper uses to
            // prefill its dialogs.
            if (string.Equals(Path.GetExtension(FileName), ".WPD", StringComparison.OrdinalIgnoreCase))
            {
                PB_Picture.OpenFile(FileName);
                WallPaperRecommendDir = Path.GetDirectoryName(FileName);
                OpenWPDFileName = FileName;
            }
            else
            {
                MessageBox.Show("壁紙データファイルではありません。");
            }
        }

        /// <summary>
        /// 画像追加のクリック処理
        /// その時点でメモリーに保持されているデータを保管しリストボックスを更新
        /// 追加機能フラグを再ビューして追加処理に入る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSMI_画像追加_Click(object sender, EventArgs e)
        {
            PB_Picture.AddPicture();
        }

        private void CWallPaper_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] FullName = (string[])e.Data.GetData(DataFormats.FileDrop);

                //存在しないファイルが含まれる場合には何もしない
                foreach (string File in FullName)
                {
                    // File.Exists is false for folders as well, so dropping a folder or any
                    // missing path leaves Effect unset and the drop is refused.
                    if (!System.IO.File.Exists(File))
                    {
                        return;
                    }
                }
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void CWallPaper_DragDrop(object sender, DragEventArgs e)
        {
            string[] FullName = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Only the first dropped path is used; any further files are ignored, and a first file
            // that is not a picture is skipped without a message.
            if (FullName.Length != 0)
            {
                if (CFile.CheckPictureFile(FullName[0]))    //ドロップしたファイルが、画像か判断 
                {
                    PB_Picture.AddFile(FullName[0]);
                    // Review redraws the picture and then refreshes the panel text.
                    Review();
                }
            }
        }

        /// <summary>
        /// 壁紙保存機能のセーブ処理
        /// 保存してその画像を壁紙にするのか確認し更に編集用ファイルとして保存するかを確認
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSMI_壁紙保存_Click(object sender, EventArgs e)
        {
            SaveWallPaper();
        }

        /// <summary>
        /// This is the IMultiPicture entry point and runs the same save steps as the menu item.
        /// </summary>
        public void SaveMultiPicture()
        {
            SaveWallPaper();
        }

        internal void SaveWallPaper()
        {
            //画面用保存
            SaveFileDialog SFD = new SaveFileDialog()
            {
                Filter = "Image Files(*.BMP)|*.BMP|Image Files(*.JPG)|*.JPG|Image Files(*.JPEG)|*.JPEG|Image Files(*.GIF)|*.GIF|Image Files(*.TIF)|*.TIF",
                FilterIndex = 2
            };

            // Example: with pics\sea.WPD open, the dialog starts in pics with the name sea.JPG;
            // with no .WPD open, it starts in the recommended folder if one is set.
            if (!string.IsNullOrEmpty(OpenWPDFileName))
            {
                SFD.InitialDirectory = Path.GetDirectoryName(OpenWPDFileName);
                SFD.FileName = Path.GetFileNameWithoutExtension(OpenWPDFileName) + ".JPG";
            }
            else if (!string.IsNullOrEmpty(WallPaperRecommendDir))
            {
                SFD.InitialDirectory = WallPaperRecommendDir;
            }

            if (SFD.ShowDialog() == DialogResult.OK)
            {
                ImageFormat format = ImageFormat.Bmp;
                // FilterIndex is 1-based and follows the chosen filter, not the typed extension:
                // index 1 (BMP) keeps the Bmp default, 2 and 3 give JPEG, 4 gives GIF and 5 gives
                // TIFF.
                switch (SFD.FilterIndex)
                {
                    case 2: //.JPG
                    case 3: //.JPEG
                        format = ImageFormat.Jpeg;
                        break;
                    case 4: //.GIF
                        format = ImageFormat.Gif;
                        break;
                    case 5: //.TIF
                        format = ImageFormat.Tiff;
                        break;
                }
                // The image returned by GetViewImage is disposed here once it has been written.
                Image img = PB_Picture.GetViewImage();
                img.Save(SFD.FileName, format);
                img.Dispose();

                if (MessageBox.Show("壁紙をこの画像に変更しますか？", "壁紙変更", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    StringBuilder sb = new StringBuilder(SFD.FileName);
                    // The two flags write the change to the user profile and broadcast the
                    // settings change to running windows.
                    SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, sb, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
                }
            }

            //編集用保存 
            if (MessageBox.Show("後日修正出来るように編集用データを保存しますか？", "編集用データ保存", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string FileName;
                string InitialDirectory;

                // The .WPD dialog takes the name, without extension, and the folder from the first
                // dialog's FileName; if that is empty, it starts with no name in the recommended
                // folder. This question is asked even when the image dialog was cancelled.
                if (!string.IsNullOrEmpty(SFD.FileName))
                {
                    FileName = Path.GetFileNameWithoutExtension(SFD.FileName);
                    InitialDirectory = Path.GetDirectoryName(SFD.FileName);
                }
                else
                {
                    FileName = "";
                    InitialDirectory = WallPaperRecommendDir;
                }
                // A new dialog is created, so the image filters and FilterIndex of the first
                // dialog do not carry over.
                SFD = new SaveFileDialog()
                {
                    Filter = "Image Files(*.WPD)|*.WPD",
                    InitialDirectory = InitialDirectory,
                    FileName = FileName
                };

                if (SFD.ShowDialog() == DialogResult.OK)
                {
                    CSave.SaveFile(PB_Picture, SFD.FileName);
                    // The folder of the saved .WPD becomes the start folder for later dialogs in
                    // every window, because the field is static.
                    WallPaperRecommendDir = Path.GetDirectoryName(SFD.FileName);
                }
            }
        }

        /// <summary>
        /// ボタンの無いフルスクリーン(モニタの能力以上)の表示を行う
        /// 画面全体に拡大
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSMI_全画面表示_Click(object sender, EventArgs e)
        {
            // FullScreen is set before the window changes because each change raises
            // CWallPaper_Resize, which reads it to hide the menu and side panel and make the
            // picture fill the form.
            FullScreen = true;
            // Going back to Normal first lets the following Maximized take effect with the
            // borderless style, even if the window was already maximized.
            WindowState = FormWindowState.Normal;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;

            // While ButtonView is set, ViewTextSet sends text updates to it instead of to the side
            // panel.
            ButtonView = new CButtonView(PB_Picture);
            ButtonView.Show();
        }

        public void FullScreenOffReq()
        {
            // The flag is cleared before the window state changes, so the Resize that follows
            // restores the menu, the side panel and the fixed picture size; setting ButtonView to
            // null sends ViewTextSet back to the side panel.
            FullScreen = false;
            WindowState = FormWindowState.Normal;
            FormBorderStyle = FormBorderStyle.Sizable;
            ButtonView = null;
        }

        /// <summary>
        /// 実際に壁紙にして見る為の処理
        /// 自分    事前見終了フラグを立てる
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSMI_プレビュー_Click(object sender, EventArgs e)
        {
            // A window opened from a client minimizes the client's main form rather than itself.
            if (MainForm != null)
            {
                MainForm.WindowState = FormWindowState.Minimized;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
            }

            // The current wallpaper path is read into a 256-character buffer, with uiParam giving
            // its size, so that it can be put back when the preview ends.
            StringBuilder OrgWallPapersb = new StringBuilder(256);
            SystemParametersInfo(SPI_GETDESKWALLPAPER, 256, OrgWallPapersb, 0);

            Image img = PB_Picture.GetViewImage();
            // The preview file name is fixed, so each preview overwrites the last one.
            string fileName = CApp.GetUserAppDataPath() + "\\DATA\\TestPicture.jpg";
            img.Save(fileName, ImageFormat.Jpeg);
            img.Dispose();
            StringBuilder sb = new StringBuilder(fileName);
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, sb, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);

            // The preview item receives the original path buffer; PreViewCloseReq sets the
            // wallpaper back from whatever buffer it is given.
            PreViewClose = new CPreViewClose(this, OrgWallPapersb);
            PreViewClose.Show();
        }

        /// <summary>
        /// 事前見終了
        /// 壁紙をデフォルトに戻す
        /// ウィンドウを元に戻す
        /// </summary>
        internal void PreViewCloseReq(StringBuilder sb)
        {
            // The preview item is closed and disposed before the wallpaper is restored, and then
            // the same form that TSMI_プレビュー_Click minimized is returned to Normal.
            PreViewClose.Close();
            PreViewClose.Dispose();

            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, sb, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
            if (MainForm != null)
            {
                MainForm.WindowState = FormWindowState.Normal;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }
        }

        private void Review()
        {
            PB_Picture.Review();
            ViewTextSet();
        }

        /// <summary>
        /// Unlike Review, this only refreshes the panel text and does not redraw the picture.
        /// </summary>
        public void ReviewReq()
        {
            ViewTextSet();
        }

        /// <summary>
        /// 画面表示系の処理
        /// </summary>
        internal void ViewTextSet()
        {
            if (ButtonView != null)
            {
                ButtonView.ViewTextSet();
            }
            else
            {
                CatchPictureButtonView.ViewTextSet(PB_Picture);
            }
        }

        private void TSMI_テキスト追加_Click(object sender, EventArgs e)
        {
            // Each click flips text paint mode; ReviewMenuReq shows the current mode by
            // highlighting this menu item.
            PB_Picture.SetStringPaintMode(!PB_Picture.GetStringPaintMode());
        }

        public void ReviewMenuReq()
        {
            if (!PB_Picture.GetStringPaintMode())
            {
                TSMI_テキスト追加.BackColor = SystemColors.Control;
            }
            else
            {
                TSMI_テキスト追加.BackColor = SystemColors.MenuHighlight;
            }
        }

        private void TSMI_背景色_Click(object sender, EventArgs e)
        {
            PB_Picture.BackColorSet();
        }

        private void TSMI_壁紙サイズ_Click(object sender, EventArgs e)
        {
            //サイズ変更
            CSizeDlg SD = new CSizeDlg(CMultiPicture.ViewSize);
            // The dialog starts from the shared view size; on cancel nothing changes, and the
            // dialog is disposed either way.
            if (SD.ShowDialog() == DialogResult.OK)
            {
                PB_Picture.ViewSizeChange(SD.NewSize);
                ViewTextSet();
            }
            SD.Dispose();
        }

        private void CWallPaper_Resize(object sender, EventArgs e)
        {
            if (Initialized)
            {
                if (!FullScreen)
                {
                    PB_Picture.Dock = DockStyle.None;
                    MS_Menu.Visible = true;
                    CatchPictureButtonView.Visible = true;
                    // Example: a 1000×700 client area gives a 756×668 picture and puts the side
                    // panel at (774, 30), which leaves room for the menu above and the panel on
                    // the right.
                    PB_Picture.Size = ClientSize - new Size(244, 32);
                    CatchPictureButtonView.Location = new Point(ClientSize.Width - 226, 30);
                }
                else
                {
                    MS_Menu.Visible = false;
                    CatchPictureButtonView.Visible = false;
                    PB_Picture.Dock = DockStyle.Fill;
                }
                PB_Picture.TimerReviewReq();
            }
        }

        /// <summary>
        /// 矢印キー系の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CWallPaper_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so Shift+Up or Ctrl+Delete match no case and are
            // ignored; the plain arrows and Delete go to the picture control's matching methods.
            switch (e.KeyData)
            {
                case Keys.Up:
                    PB_Picture.PictureUp();
                    break;
                case Keys.Left:
                    PB_Picture.PictureLeft();
                    break;
                case Keys.Down:
                    PB_Picture.PictureDown();
                    break;
                case Keys.Right:
                    PB_Picture.PictureRight();
                    break;
                case Keys.Delete:
                    PB_Picture.PictureRemove();
                    break;
            }
        }

        /// <summary>
        /// ディスクトップの設定変更
        /// </summary>
        /// <param name="uiAction"></param>
        /// <param name="uiParam"></param>
        /// <param name="pvParam"></param>
        /// <param name="fWinIni"></param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
        static extern bool SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, StringBuilder pvParam, UInt32 fWinIni);

    }
}
