/*
 * Shows a top-most tool window during full-screen display, holding a CCatchPictureButtonView tied
 * to one CMultiPicture. Arrow keys move the selected picture, and any other key closes the window.
 * Closing tells the picture's interface to leave full screen. Callers use ViewTextSet to refresh
 * the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DllPicture
{
    /// <summary>
    /// 全画面表示の時に浮かぶ操作パネルです。
    /// 矢印キーで選択画像を動かし、それ以外のキーか閉じると全画面表示を終わります。
    /// </summary>
    public class CButtonView : Form
    {
        private CMultiPicture PB_Picture;
        private CCatchPictureButtonView CatchPictureButtonView;
        private Button B_保存;

        public CButtonView(CMultiPicture _PB_Picture)
        {
            InitializeComponent();
            PB_Picture = _PB_Picture;
            CatchPictureButtonView.FullSizeButtonViewReq();
            ViewTextSet();
        }

        // 表示
        public void ViewTextSet()
        {
            CatchPictureButtonView.ViewTextSet(PB_Picture);
        }

        // [保存]ボタン押下
        private void B_保存_Click(object sender, EventArgs e)
        {
            PB_Picture.MultiPictureInterfase.SaveMultiPicture();
        }

        // 矢印キーは移動、それ以外のキーは全画面表示の終了
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up: PB_Picture.PictureUp(); break;
                case Keys.Left: PB_Picture.PictureLeft(); break;
                case Keys.Down: PB_Picture.PictureDown(); break;
                case Keys.Right: PB_Picture.PictureRight(); break;
                // This includes Tab and Enter, so the panel's buttons cannot be reached from the
                // keyboard.
                default: Close(); break;
            }
            // Returning true marks every key as handled, so none reaches the focused control.
            return true;
        }

        private void CButtonView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the window closes, whether by a key or from the title bar.
            PB_Picture.MultiPictureInterfase.FullScreenOffReq();
        }

        /// <summary>
        /// Places the window 250 pixels from the right edge of the primary screen.
        /// </summary>
        private void InitializeComponent()
        {
            this.CatchPictureButtonView = new CCatchPictureButtonView();
            this.B_保存 = new Button();
            this.SuspendLayout();
            this.CatchPictureButtonView.Location = new Point(0, 0);
            this.CatchPictureButtonView.Name = "CatchPictureButtonView";
            this.CatchPictureButtonView.Size = new Size(227, 460);
            this.CatchPictureButtonView.TabIndex = 0;
            this.B_保存.Location = new Point(150, 464);
            this.B_保存.Name = "B_保存";
            this.B_保存.Size = new Size(75, 23);
            this.B_保存.TabIndex = 1;
            this.B_保存.Text = "保存";
            this.B_保存.UseVisualStyleBackColor = true;
            this.B_保存.Click += new EventHandler(this.B_保存_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(230, 492);
            this.Controls.Add(this.B_保存);
            this.Controls.Add(this.CatchPictureButtonView);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "CButtonView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - 250, 40);
            this.TopMost = true;
            this.Text = "全画面表示";
            this.FormClosed += new FormClosedEventHandler(this.CButtonView_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
