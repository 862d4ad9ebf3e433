/*
 * The main window hosts a DllRotation.CRotation control below a menu. The constructor takes the
 * first command-line argument and routes the form's mouse wheel to the picture's handler. Load
 * builds the shared version data, runs the startup and automatic version checks, records the
 * client size, then opens the command-line file. Later resizes pass only the size change to the
 * view. Menu items delegate to RotationView or the DllShare dialogs, and closing asks RotationView
 * to check first.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DllShare;
using DllRotation;

namespace MapRotation {

  /// <summary>
  /// Windowsアプリケーションを表すメインフォームのクラスです。
  /// </summary>
  public class CMainForm : Form {
    /// <summary>
    /// ShareData
    /// </summary>
    internal DllShare.CShareData ShareData;

    /// <summary>
    /// 初期オープンファイル
    /// </summary>
    internal string InitOpenFile;

    /// <summary>
    /// 初期化
    /// </summary>
    private bool Init;

    /// <summary>
    /// 状態保持用
    /// </summary>
    private Size OldClientSize;

    /// <summary>
    /// コンポーネントのコレクションです。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Opening, saving, drawing and resizing of the picture are all delegated to this control.
    /// </summary>
    private DllRotation.CRotation RotationView;
    private System.Windows.Forms.MenuStrip MS_Menu;
    private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ファイルを開くToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ファイルに保存ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem アプリケーションの終了ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ヘルプHToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem バージョン情報ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 取扱説明書ToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem サポートページToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem バージョンアップチェックToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 不具合報告ToolStripMenuItem;

    //initialize
    public CMainForm() {
      // Keeps CMainForm_Resize inactive until Load has captured OldClientSize, since the size
      // change is computed from it.
      Init = false;
      InitializeComponent();

      //-OpenFile
      InitOpenFile = CApp.GetCommandLineFirst();

      // RotationView is created in InitializeComponent, so this hookup must come after that call.
      this.MouseWheel += new System.Windows.Forms.MouseEventHandler(RotationView.PB_Picture.PB_MainPicture_MouseWheel);
    }


    /// <summary>
    /// フォームが最初に表示される時点です。
    /// </summary>
    /// <param name="sender">常にnullです。</param>
    /// <param name="e">常にEvent.Emptyです。</param>
    private void CMainForm_Load(object sender, System.EventArgs e) {
      //バージョン情報
      ShareData = Cバージョン情報.GetShareData();

      //起動チェック
      ShareData.OpenCheck();

      //リサイズ状態保存用
      OldClientSize = this.ClientSize;

      //自動バージョンチェック
      CAutoVersionCheck.Check(ShareData);

      // Set only after OldClientSize is stored, so the first handled resize has a valid base size.
      Init = true;

      // Save starts disabled; a file opened from the command line or the open menu enables it.
      ファイルに保存ToolStripMenuItem.Enabled = false;

      // A null or empty value means no argument was given.
      if (!string.IsNullOrEmpty(InitOpenFile)) {
        //-OpenFile
        RotationView.OpenFile(InitOpenFile);
        ファイルに保存ToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// ファイルを開く
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ファイルを開くToolStripMenuItem_Click(object sender, EventArgs e) {
      // The using block disposes the dialog once the choice is handled.
      using (System.Windows.Forms.OpenFileDialog FileDlg = new System.Windows.Forms.OpenFileDialog()) {
        FileDlg.Filter = "Image Files(*.BMP;*.JPG;*.JPEG;*.GIF;*.TIF)|*.BMP;*.JPG;*.JPEG;*.GIF;*.TIF|All files (*.*)|*.*";
        if (FileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {

          //-OpenFile----------------------------------
          RotationView.OpenFile(FileDlg.FileName);
          // Enabled for any file picked in the dialog; FileSave saves nothing while no picture is open.
          ファイルに保存ToolStripMenuItem.Enabled = true;
        }
      }
    }

    /// <summary>
    /// ファイルに保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ファイルに保存ToolStripMenuItem_Click(object sender, EventArgs e) {
      RotationView.FileSave();
    }

    /// <summary>
    /// アプリケーションの終了
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void アプリケーションの終了ToolStripMenuItem_Click(object sender, EventArgs e) {
      this.Close();
    }


    /// <summary>
    /// バージョン情報
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e) {
      // The dialog is built from the ShareData created in Load and is disposed when closed.
      using (Cバージョン情報 fm = new Cバージョン情報(ShareData)) {
        fm.ShowDialog();
      }
    }

    /// <summary>
    /// 取扱説明書
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void 取扱説明書ToolStripMenuItem_Click(object sender, EventArgs e) {
      CVersionDlg.ViewManual();
    }

    /// <summary>
    /// サポートページ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void サポートページToolStripMenuItem_Click(object sender, EventArgs e) {
      // The address is started as a process, so the system's default handler for it opens.
      Process.Start(CShareData.SupportWebAddress);
    }

    /// <summary>
    /// バージョンアップ情報
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void バージョンアップチェックToolStripMenuItem_Click(object sender, EventArgs e) {
      // ShareData is set in Load, so these Help items rely on Load having run.
      CVersionCheckDlg.Check(ShareData);
    }

    /// <summary>
    /// エラー報告を送る
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void 不具合報告ToolStripMenuItem_Click(object sender, EventArgs e) {
      CVersionDlg.ErrorReportReq(ShareData);
    }

    /// <summary>
    /// リサイズされ終わった
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CMainForm_Resize(object sender, EventArgs e) {
      // Example: growing from 705x565 to 805x600 gives Add = (100, 35), and a shrink gives
      // negative parts. RotationView has no Anchor or Dock, so it only follows the window through
      // this call.
      if (Init) {
        //差分取得
        Size Add = this.ClientSize - OldClientSize;
        RotationView.ResizeReq(Add);
        //状態保存
        OldClientSize = this.ClientSize;
      }
    }

    private void CMainForm_FormClosing(object sender, FormClosingEventArgs e) {
      // Runs on every close path, including the menu's Close, and e is not passed to the check.
      RotationView.CheckFormClosing();
    }

    /// <summary>
    /// 使用されているすべてのリソースをクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true。それ以外で false。</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent() {
      this.RotationView = new DllRotation.CRotation();
      this.MS_Menu = new System.Windows.Forms.MenuStrip();
      this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ファイルを開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ファイルに保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.アプリケーションの終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.取扱説明書ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.サポートページToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.バージョンアップチェックToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.不具合報告ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.MS_Menu.SuspendLayout();
      this.SuspendLayout();
      // 
      // RotationView
      // 
      this.RotationView.Location = new System.Drawing.Point(0, 27);
      this.RotationView.MinimumSize = new System.Drawing.Size(400, 200);
      this.RotationView.Name = "RotationView";
      this.RotationView.Size = new System.Drawing.Size(703, 534);
      this.RotationView.TabIndex = 0;
      // 
      // MS_Menu
      // 
      this.MS_Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
      this.MS_Menu.Location = new System.Drawing.Point(0, 0);
      this.MS_Menu.Name = "MS_Menu";
      this.MS_Menu.Size = new System.Drawing.Size(705, 24);
      this.MS_Menu.TabIndex = 1;
      this.MS_Menu.Text = "menuStrip1";
      // 
      // ファイルFToolStripMenuItem
      // 
      this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルを開くToolStripMenuItem,
            this.ファイルに保存ToolStripMenuItem,
            this.アプリケーションの終了ToolStripMenuItem});
      this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
      this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
      this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
      // 
      // ファイルを開くToolStripMenuItem
      // 
      this.ファイルを開くToolStripMenuItem.Name = "ファイルを開くToolStripMenuItem";
      this.ファイルを開くToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.ファイルを開くToolStripMenuItem.Text = "ファイルを開く";
      this.ファイルを開くToolStripMenuItem.Click += new System.EventHandler(this.ファイルを開くToolStripMenuItem_Click);
      // 
      // ファイルに保存ToolStripMenuItem
      // 
      this.ファイルに保存ToolStripMenuItem.Name = "ファイルに保存ToolStripMenuItem";
      this.ファイルに保存ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.ファイルに保存ToolStripMenuItem.Text = "ファイルに保存";
      this.ファイルに保存ToolStripMenuItem.Click += new System.EventHandler(this.ファイルに保存ToolStripMenuItem_Click);
      // 
      // アプリケーションの終了ToolStripMenuItem
      // 
      this.アプリケーションの終了ToolStripMenuItem.Name = "アプリケーションの終了ToolStripMenuItem";
      this.アプリケーションの終了ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.アプリケーションの終了ToolStripMenuItem.Text = "アプリケーションの終了";
      this.アプリケーションの終了ToolStripMenuItem.Click += new System.EventHandler(this.アプリケーションの終了ToolStripMenuItem_Click);
      // 
      // ヘルプHToolStripMenuItem
      // 
      this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バージョン情報ToolStripMenuItem,
            this.取扱説明書ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.サポートページToolStripMenuItem,
            this.バージョンアップチェックToolStripMenuItem,
            this.不具合報告ToolStripMenuItem});
      this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
      this.ヘルプHToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
      this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
      // 
      // バージョン情報ToolStripMenuItem
      // 
      this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
      this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
      this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
      // 
      // 取扱説明書ToolStripMenuItem
      // 
      this.取扱説明書ToolStripMenuItem.Name = "取扱説明書ToolStripMenuItem";
      this.取扱説明書ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.取扱説明書ToolStripMenuItem.Text = "取扱説明書";
      this.取扱説明書ToolStripMenuItem.Click += new System.EventHandler(this.取扱説明書ToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(174, 6);
      // 
      // サポートページToolStripMenuItem
      // 
      this.サポートページToolStripMenuItem.Name = "サポートページToolStripMenuItem";
      this.サポートページToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.サポートページToolStripMenuItem.Text = "サポートページ";
      this.サポートページToolStripMenuItem.Click += new System.EventHandler(this.サポートページToolStripMenuItem_Click);
      // 
      // バージョンアップチェックToolStripMenuItem
      // 
      this.バージョンアップチェックToolStripMenuItem.Name = "バージョンアップチェックToolStripMenuItem";
      this.バージョンアップチェックToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.バージョンアップチェックToolStripMenuItem.Text = "バージョンアップチェック";
      this.バージョンアップチェックToolStripMenuItem.Click += new System.EventHandler(this.バージョンアップチェックToolStripMenuItem_Click);
      // 
      // 不具合報告ToolStripMenuItem
      // 
      this.不具合報告ToolStripMenuItem.Name = "不具合報告ToolStripMenuItem";
      this.不具合報告ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
      this.不具合報告ToolStripMenuItem.Text = "不具合報告";
      this.不具合報告ToolStripMenuItem.Click += new System.EventHandler(this.不具合報告ToolStripMenuItem_Click);
      // 
      // CMainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(705, 565);
      this.Controls.Add(this.RotationView);
      this.Controls.Add(this.MS_Menu);
      this.MainMenuStrip = this.MS_Menu;
      this.MinimumSize = new System.Drawing.Size(530, 300);
      this.Name = "CMainForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "回転専科";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CMainForm_FormClosing);
      this.Load += new System.EventHandler(this.CMainForm_Load);
      this.Resize += new System.EventHandler(this.CMainForm_Resize);
      this.MS_Menu.ResumeLayout(false);
      this.MS_Menu.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
