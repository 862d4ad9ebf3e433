/*
 * Settings for the wallpaper views are saved to and restored from an XML file, plus two small
 * forms. CWallPaperBackup is a plain object with public fields that XmlSerializer writes and
 * reads. LoadFile fills it from disk, then copies every value into static fields of CWallPaper and
 * CMultiPicture. SaveFile goes the other way, keeping a backup of the previous file before
 * overwriting it. CPreViewClose passes its StringBuilder to CWallPaper.PreViewCloseReq when
 * clicked. CSizeDlg edits a width and height and returns them in NewSize only when they pass a
 * range check.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;
using DllShare;
using DllPicture;

namespace DllWallPaper
{
  #region CWallPaperバックアップクラス

  //バックアップするデータを集めたクラス, XMLシリアル化できるように工夫している。

  public class CWallPaperBackup
  {
    /// <summary>
    /// These initial values are the defaults when no file can be read, because LoadFile starts from
    /// a fresh instance and keeps it on failure.
    /// </summary>
    public bool ExtNameAppInitSet = false;  //アプリの起動ファイルを登録したかどうか(true = はい、 false = 登録していない)
    /// <summary>
    /// Taken from the primary screen when the object is constructed, so the default follows the
    /// current display.
    /// </summary>
    public Size ViewSize = Screen.PrimaryScreen.Bounds.Size;    //表示するウインドウの大きさ
    /// <summary>
    /// Kept as a Win32 colour int rather than a Color so it serializes as a plain number.
    /// </summary>
    public int ViewDIBBackColor = ColorTranslator.ToWin32(Color.DarkCyan);    //表示DIBデータの背景色
    /// <summary>
    /// Null unless set; LoadFile copies it only when it is non-empty, so an empty value never
    /// clears the current folder.
    /// </summary>
    public string WallPaperRecommendDir;         //候補作成を指示したフォルダ(復活させるとき初期表示するため)

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild the object.
    /// </summary>
    public CWallPaperBackup()
    {
      // 引数なしのデフォルトコンストラクタ
    }

    //データファイルの読み込み
    public static void LoadFile()
    {
      //作業バッファの初期化
      CWallPaperBackup Obj = new CWallPaperBackup();

      // Decides both when the loop ends and whether defaults are saved afterwards.
      bool LoadOK = false;      //読み込みが成功したかどうか(true = 成功, false = 失敗)
      // Passed by ref so the file helpers can set it.
      bool Retry = false;         //読み込み失敗の時にリトライするかどうか(true = リトライする, false = リトライしない)

      //作業バッファの初期化
      string WorkFileName = CApp.GetUserAppDataPath() + "\\DATA\\WallPaperSetupData.xml";
      string WorkBackUpFile = CApp.GetUserAppDataPath() + "\\DATA\\WallPaperSetupData.xbak";

      // Runs again only when a failed read leaves Retry true.
      while (true)
      {
        //ファイルの存在を確認・・読み込みのメインルーチン
        if (CFile.LoadFileSet(ref Retry, WorkFileName, WorkBackUpFile) == false)
        {
          break;          //読み込みに失敗、読み込みを中断
        }

        //XMLファイルの読み込みと復元
        XmlSerializer Serializer = new XmlSerializer(typeof(CWallPaperBackup));
        //チェック文字処理しない設定に設定
        XmlReaderSettings ReaderSettings = new XmlReaderSettings();
        // Lets the read continue past characters that are not valid in XML instead of failing on
        // them.
        ReaderSettings.CheckCharacters = false;

        using (StreamReader sr = new StreamReader(WorkFileName))
        {
          using (XmlReader xr = XmlReader.Create(sr, ReaderSettings))
          {
            try
            {
              // If this throws, Obj keeps the defaults it was given before the loop.
              Obj = (CWallPaperBackup)Serializer.Deserialize(xr);     //データの読み込み
              LoadOK = true;      //成功
            }
            catch
            {
              // The handler sets Retry, which decides whether the loop tries again.
              CFile.LoadErrorAction(ref Retry, "SetupDataファイル");       //ファイル読み込みで失敗した場合の対処
            }
          }
        }
        if (LoadOK) break;    //読み込み中断、読み込みに成功したため
        if (Retry == false) break;  //読み込み中断
      }

      //フォルダの登録を行う
      if (string.IsNullOrEmpty(Obj.WallPaperRecommendDir) == false)
        CWallPaper.WallPaperRecommendDir = Obj.WallPaperRecommendDir;   //アプリフォルダ

      // Copied even when loading failed, so the default false replaces the current value.
      CWallPaper.ExtNameAppInitSet = Obj.ExtNameAppInitSet;  //アプリの起動ファイルを登録したかどうか

      CMultiPicture.ViewSize = Obj.ViewSize;             //表示するウインドウの大きさ
      // After this, a failed load writes these defaults back through SaveFile.
      CMultiPicture.ViewDIBBackColor = Obj.ViewDIBBackColor;   //表示DIBデータの背景色

      //読み込み失敗したとき、次の起動が速くなるように初期化ファイルを作っておく
      if (LoadOK == false) SaveFile();
    }

    //データファイルのセーブ
    public static void SaveFile()
    {
      //作業バッファの初期化
      var Obj = new CWallPaperBackup();

      // Read from the static fields, so SaveFile stores whatever the program holds now.
      Obj.WallPaperRecommendDir = CWallPaper.WallPaperRecommendDir;    //アプリフォルダ

      Obj.ExtNameAppInitSet = CWallPaper.ExtNameAppInitSet;                //アプリの起動ファイルを登録したかどうか

      Obj.ViewSize = CMultiPicture.ViewSize;                    //表示するウインドウの大きさ
      Obj.ViewDIBBackColor = CMultiPicture.ViewDIBBackColor;            //表示DIBデータの背景色

      try
      {
        //作業バッファの初期化
        string WorkDir = CApp.GetUserAppDataPath() + "\\DATA";
        // Does nothing if the folder already exists.
        Directory.CreateDirectory(WorkDir);     //フォルダが無くても作成して開く
        string WorkFileName = WorkDir + "\\WallPaperSetupData.xml";
        // The backup is made before writing, so the last file survives a failed write.
        string WorkBackUpFile = WorkDir + "\\WallPaperSetupData.xbak";

        //バックアップ作成
        CFile.FileBackup(WorkFileName, WorkBackUpFile);

        //xmlファイルの書き込みを行う
        XmlSerializer Serializer = new XmlSerializer(typeof(CWallPaperBackup));
        // Opening the file replaces its contents; any error here is swallowed by the catch below.
        using (StreamWriter sw = new StreamWriter(WorkFileName))
        {
          Serializer.Serialize(sw, Obj);
          sw.Flush();
        }
      }
      //ファイル書き込みでエラーになっても何もしない
      catch { }
    }
  }

  #endregion

  #region CPreViewCloseクラス

  //PreView画面上に出てくるForm,プレビューを終了するボタン
  public class CPreViewClose : Form
  {
    //作業バッファ
    private CWallPaper MainView;
    /// <summary>
    /// Not used here, only handed on when the button is clicked.
    /// </summary>
    private System.Text.StringBuilder sb;

    //コントロール
    private Button B_プレビュー終了;
    private System.ComponentModel.IContainer components = null;

    //コンストラクタ
    public CPreViewClose(CWallPaper _MainView, System.Text.StringBuilder _sb)
    {
      // ウィンドウデザイナで作成されたコードです。
      InitializeComponent();

      //作業バッファ
      MainView = _MainView;
      sb = _sb;
    }
    //プレビュー終了ボタン
    private void B_プレビュー終了_Click(object sender, EventArgs e)
    {
      // The form itself does not close; ending the preview is left to CWallPaper.
      MainView.PreViewCloseReq(sb);
    }

    //使用中のリソースをすべてクリーンアップします。
    protected override void Dispose(bool disposing)
    {
      // components is never assigned in this class, so only the base dispose normally runs.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //ウィンドウデザイナで作成されたコードです。
    private void InitializeComponent()
    {
      this.B_プレビュー終了 = new Button();
      this.SuspendLayout();
      //
      // B_プレビュー終了
      //
      this.B_プレビュー終了.Location = new Point(12, 12);
      this.B_プレビュー終了.Name = "B_プレビュー終了";
      this.B_プレビュー終了.Size = new Size(120, 23);
      this.B_プレビュー終了.TabIndex = 0;
      this.B_プレビュー終了.Text = "プレビューを終了する";
      this.B_プレビュー終了.UseVisualStyleBackColor = true;
      this.B_プレビュー終了.Click += new EventHandler(this.B_プレビュー終了_Click);
      //
      // CPreViewClose
      //
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(145, 47);
      this.ControlBox = false;
      this.Controls.Add(this.B_プレビュー終了);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "CPreViewClose";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "プレビュー";
      this.ResumeLayout(false);
    }
  }

  #endregion

  #region 表示サイズ設定ダイアログ

  //表示サイズ設定ダイアログのForm
  public class CSizeDlg : Form
  {
    //公開された作業バッファ
    public Size NewSize;

    //コントロール
    private Label label1;
    private Label label2;
    private TextBox TB_SizeY;
    private TextBox TB_SizeX;
    private Button B_OK;
    /// <summary>
    /// Closes the dialog through the DialogResult set on it in InitializeComponent.
    /// </summary>
    private Button B_Cancel;
    private Button B_ディスプレイサイズ;
    private System.ComponentModel.IContainer components = null;

    //コンストラクタ
    public CSizeDlg(Size ViewSize)
    {
      // ウィンドウデザイナで作成されたコードです。
      InitializeComponent();

      //作業バッファの初期化
      TB_SizeX.Text = CFunction.ObjectToString(ViewSize.Width);
      // The boxes start with the current size, so OK without edits keeps it.
      TB_SizeY.Text = CFunction.ObjectToString(ViewSize.Height);
    }

    //OKボタン
    //指定された表示サイズを取得して、暫定保存し、表示サイズを見て変更することも必要。
    private void B_OK_Click(object sender, EventArgs e)
    {
      //サイズを取得して場合分け
      int NewX = CFunction.ObjectToInt(TB_SizeX.Text);
      // Both must lie in 1..7680 and 1..4320; for example 1920 and 1080 pass, while 0 or 8000 for
      // the width is rejected.
      int NewY = CFunction.ObjectToInt(TB_SizeY.Text);
      //サイズを見て場合分け
      if ((NewX > 0) && (NewX <= 7680) && (NewY > 0) && (NewY <= 4320))
      {
        //表示するウインドウの大きさ
        NewSize = new Size(NewX, NewY);

        //ダイアログを閉じるための記述
        this.DialogResult = DialogResult.OK;
      }
      //不正な値が指定されていた時
      else
      {
        // DialogResult stays unset, so the dialog remains open and NewSize is unchanged.
        MessageBox.Show("不正な値が指定されました。");
      }
    }

    //ディスプレイサイズボタン
    private void B_ディスプレイサイズ_Click(object sender, EventArgs e)
    {
      // Only fills the text boxes; the size is checked and stored when OK is pressed.
      TB_SizeX.Text = CFunction.ObjectToString(Screen.PrimaryScreen.Bounds.Width);   //プライマリディスプレイの横サイズ
      TB_SizeY.Text = CFunction.ObjectToString(Screen.PrimaryScreen.Bounds.Height);   //プライマリディスプレイの縦サイズ
    }

    //使用中のリソースをすべてクリーンアップします。
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //ウィンドウデザイナで作成されたコードです。
    private void InitializeComponent()
    {
      this.label1 = new Label();
      this.label2 = new Label();
      this.TB_SizeY = new TextBox();
      this.TB_SizeX = new TextBox();
      this.B_OK = new Button();
      this.B_Cancel = new Button();
      this.B_ディスプレイサイズ = new Button();
      this.SuspendLayout();
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new Point(12, 15);
      this.label1.Name = "label1";
      this.label1.Size = new Size(17, 12);
      this.label1.TabIndex = 0;
      this.label1.Text = "横";
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new Point(12, 45);
      this.label2.Name = "label2";
      this.label2.Size = new Size(17, 12);
      this.label2.TabIndex = 1;
      this.label2.Text = "縦";
      //
      // TB_SizeY
      //
      this.TB_SizeY.Location = new Point(47, 42);
      this.TB_SizeY.Name = "TB_SizeY";
      this.TB_SizeY.Size = new Size(68, 19);
      this.TB_SizeY.TabIndex = 2;
      //
      // TB_SizeX
      //
      this.TB_SizeX.Location = new Point(47, 12);
      this.TB_SizeX.Name = "TB_SizeX";
      this.TB_SizeX.Size = new Size(68, 19);
      this.TB_SizeX.TabIndex = 2;
      //
      // B_OK
      //
      this.B_OK.Location = new Point(147, 10);
      this.B_OK.Name = "B_OK";
      this.B_OK.Size = new Size(75, 23);
      this.B_OK.TabIndex = 3;
      this.B_OK.Text = "OK";
      this.B_OK.UseVisualStyleBackColor = true;
      this.B_OK.Click += new EventHandler(this.B_OK_Click);
      //
      // B_Cancel
      //
      this.B_Cancel.DialogResult = DialogResult.Cancel;
      this.B_Cancel.Location = new Point(147, 40);
      this.B_Cancel.Name = "B_Cancel";
      this.B_Cancel.Size = new Size(75, 23);
      this.B_Cancel.TabIndex = 4;
      this.B_Cancel.Text = "キャンセル";
      this.B_Cancel.UseVisualStyleBackColor = true;
      //
      // B_ディスプレイサイズ
      //
      this.B_ディスプレイサイズ.Location = new Point(47, 74);
      this.B_ディスプレイサイズ.Name = "B_ディスプレイサイズ";
      this.B_ディスプレイサイズ.Size = new Size(119, 23);
      this.B_ディスプレイサイズ.TabIndex = 5;
      this.B_ディスプレイサイズ.Text = "ディスプレイサイズ";
      this.B_ディスプレイサイズ.UseVisualStyleBackColor = true;
      this.B_ディスプレイサイズ.Click += new EventHandler(this.B_ディスプレイサイズ_Click);
      //
      // CSizeDlg
      //
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(233, 109);
      this.ControlBox = false;
      this.Controls.Add(this.B_ディスプレイサイズ);
      this.Controls.Add(this.B_Cancel);
      this.Controls.Add(this.B_OK);
      this.Controls.Add(this.TB_SizeX);
      this.Controls.Add(this.TB_SizeY);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Name = "CSizeDlg";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "壁紙サイズ変更";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  #endregion
}
