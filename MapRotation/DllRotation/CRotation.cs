/*
 * A user control that opens one picture, keeps it as the unrotated original and shows it in a
 * CPicture view. Each angle change rotates again from that original, not from the last result, so
 * what is shown depends only on the original and the chosen angle. A rotation marks the picture
 * unsaved until FileSave writes the displayed view or a new file is opened. The IPicture mouse
 * callbacks are left empty.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DllPicture;
using MapRotation;

namespace DllRotation {
  /// <summary>
  /// 画像を回転させて表示・保存するコントロールのクラスです。
  /// </summary>
  public class CRotation : UserControl, IPicture {

    /// <summary>
    /// 画像表示
    /// </summary>
    public CPicture PB_Picture;

    /// <summary>
    /// 角度指定ボタン
    /// </summary>
    private Button B_Angle;

    /// <summary>
    /// 元画像
    /// </summary>
    private CRotateDIB OriginalDIB;

    /// <summary>
    /// 表示角度
    /// </summary>
    private float Angle;

    /// <summary>
    /// 回転後に保存されていないかどうか
    /// </summary>
    private bool SaveReq;

    //initialize
    public CRotation() {
      InitializeComponent();
      PB_Picture.SetPictureMoveMode(true);
    }

    /// <summary>
    /// 画像ファイルを開いて表示する(EXIFの向きで回転済み)
    /// </summary>
    /// <param name="FileName">ファイル名</param>
    public void OpenFile(string FileName) {
      // A null stream leaves the current picture, angle and unsaved flag as they were.
      MemoryStream Stream = CImage.GetImageStream(FileName);
      if (Stream == null) {
        return;
      }
      OriginalDIB = new CRotateDIB();
      OriginalDIB.SetDIBData(Stream);
      Angle = 0;
      SaveReq = false;
      PB_Picture.InitSetStreem(this, OriginalDIB);
      // The angle button is disabled in InitializeComponent and enabled only here, so
      // B_Angle_Click never runs while OriginalDIB is null.
      B_Angle.Enabled = true;
    }

    /// <summary>
    /// 角度を指定して回転させる
    /// </summary>
    private void B_Angle_Click(object sender, EventArgs e) {
      using (CAngleSetDlg Dlg = new CAngleSetDlg(Angle)) {
        // Cancelling, or choosing the current angle again, rebuilds nothing and keeps the unsaved
        // flag as it was.
        if ((Dlg.ShowDialog() == DialogResult.OK) && (Dlg.Angle != Angle)) {
          Angle = Dlg.Angle;
          CRotateDIB RotateDIB = new CRotateDIB();
          RotateDIB.SetRotateDIB(OriginalDIB, Angle);
          PB_Picture.InitSetStreem(this, RotateDIB);
          SaveReq = true;
        }
      }
    }

    /// <summary>
    /// 表示中の画像をファイルに保存する(画像が無ければ何もしない)
    /// </summary>
    public void FileSave() {
      if (OriginalDIB == null) {
        return;
      }
      SaveFileDialog SFD = new SaveFileDialog() {
        Filter = "Image Files(*.BMP)|*.BMP|Image Files(*.JPG)|*.JPG|Image Files(*.GIF)|*.GIF|Image Files(*.TIF)|*.TIF",
        FilterIndex = 2
      };
      if (SFD.ShowDialog() == DialogResult.OK) {
        //拡張子で形式を決める
        ImageFormat Format = ImageFormat.Bmp;
        // The format follows the typed extension whatever the filter index is; an extension that
        // is not listed, such as .PNG, is written as BMP data.
        switch (Path.GetExtension(SFD.FileName).ToUpperInvariant()) {
          case ".JPG":
          case ".JPEG":
            Format = ImageFormat.Jpeg;
            break;
          case ".GIF":
            Format = ImageFormat.Gif;
            break;
          case ".TIF":
          case ".TIFF":
            Format = ImageFormat.Tiff;
            break;
        }
        PB_Picture.GetViewImage().Save(SFD.FileName, Format);
        PB_Picture.ChangeView();
        SaveReq = false;
      }
    }

    /// <summary>
    /// ウィンドウのサイズ変更分だけ表示を広げる(縮める)
    /// </summary>
    /// <param name="Add">変更分</param>
    public void ResizeReq(Size Add) {
      // Add is a difference: growing the window by (20, 10) grows this control by the same amount,
      // and the picture stays below the button row, its height being the control's height minus
      // its top (29).
      Size += Add;
      PB_Picture.Size = new Size(Width, Height - PB_Picture.Top);
      PB_Picture.ChangeView();
    }

    /// <summary>
    /// 終了前に未保存の回転画像の保存を確認する
    /// </summary>
    public void CheckFormClosing() {
      // The question is asked only when an angle was applied after the last save or load.
      if (SaveReq) {
        if (MessageBox.Show("回転した画像が保存されていません。保存しますか？", "保存確認", MessageBoxButtons.YesNo) == DialogResult.Yes) {
          FileSave();
        }
      }
    }

    #region IPicture
    public void Picture_MouseClick(PointF BitMapPoint, Point Src, MouseButtons button) { }
    public void Picture_MouseDown(MouseEventArgs e, PointF BitMapPoint) { }
    public bool Picture_MouseMove(MouseEventArgs e, PointF BitMapPoint) { return false; }
    public void Picture_MouseUp(MouseEventArgs e, PointF BitMapPoint, MouseButtons button) { }
    public bool Picture_MouseWheel(MouseEventArgs e, PointF bitMapPoint) { return false; }
    public void Picture_ScaleChange(PointF BitMapPoint) { }
    public void Picture_PictureChange() { }
    #endregion

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent() {
      this.PB_Picture = new DllPicture.CPicture();
      this.B_Angle = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // B_Angle
      // 
      this.B_Angle.Enabled = false;
      this.B_Angle.Location = new System.Drawing.Point(3, 3);
      this.B_Angle.Name = "B_Angle";
      this.B_Angle.Size = new System.Drawing.Size(75, 23);
      this.B_Angle.TabIndex = 0;
      this.B_Angle.Text = "角度指定";
      this.B_Angle.Click += new System.EventHandler(this.B_Angle_Click);
      // 
      // PB_Picture
      // 
      this.PB_Picture.Location = new System.Drawing.Point(0, 29);
      this.PB_Picture.Name = "PB_Picture";
      this.PB_Picture.Size = new System.Drawing.Size(703, 505);
      this.PB_Picture.TabIndex = 1;
      // 
      // CRotation
      // 
      this.Controls.Add(this.B_Angle);
      this.Controls.Add(this.PB_Picture);
      this.Name = "CRotation";
      this.Size = new System.Drawing.Size(703, 534);
      this.ResumeLayout(false);
    }
  }
}
