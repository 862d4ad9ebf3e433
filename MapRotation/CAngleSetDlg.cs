/*
 * A fixed-size dialog without a control box that shows a starting angle in a text box. Pressing
 * the confirm button parses the text into the Angle field. Because the button carries
 * DialogResult.OK, the same press closes the dialog, so callers read Angle after ShowDialog
 * returns.
 */
using DllShare;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MapRotation {
  /// <summary>
  /// 角度指定ダイアログクラスです。
  /// </summary>
  public class CAngleSetDlg : Form {

    /// <summary>
    /// 表示角度
    /// </summary>
    internal float Angle;


    /// <summary>
    /// 角度入力用の TextBox コントロールです。
    /// </summary>
    private TextBox TB_Angle;

    /// <summary>
    /// 確定用の Button コントロールです。
    /// </summary>
    private Button B_OK;

    /// <summary>
    /// コンポーネントのコレクションです。
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    /// <summary>
    /// CAngleSetDlgクラスのコンストラクタです。
    /// </summary>
    /// <param name="Angle">表示角度</param>
    public CAngleSetDlg(float Angle) {
      InitializeComponent();

      // The parameter shadows the Angle field, so only the text box is filled here. The field
      // keeps its default of 0 until B_OK_Click runs.
      TB_Angle.Text = Angle.ToString();
    }

    /// <summary>
    /// 確定ボタンが押された時の処理です。
    /// </summary>
    /// <param name="sender">オブジェクト</param>
    /// <param name="e">イベントパラメータ</param>
    private void B_OK_Click(object sender, EventArgs e) {
      // The Click handler runs before ShowDialog returns, so Angle already holds the parsed value
      // when the caller sees DialogResult.OK. The text-to-number conversion is left entirely to
      // CFunction.ObjectToFloat.
      Angle = DllShare.CFunction.ObjectToFloat(TB_Angle.Text);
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
      this.TB_Angle = new System.Windows.Forms.TextBox();
      this.B_OK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // TB_Angle
      // 
      this.TB_Angle.Location = new System.Drawing.Point(12, 12);
      this.TB_Angle.Name = "TB_Angle";
      this.TB_Angle.Size = new System.Drawing.Size(100, 19);
      this.TB_Angle.TabIndex = 0;
      // 
      // B_OK
      // 
      this.B_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.B_OK.Location = new System.Drawing.Point(118, 10);
      this.B_OK.Name = "B_OK";
      this.B_OK.Size = new System.Drawing.Size(75, 23);
      this.B_OK.TabIndex = 1;
      this.B_OK.Text = "確定";
      this.B_OK.UseVisualStyleBackColor = true;
      this.B_OK.Click += new System.EventHandler(B_OK_Click);
      // 
      // CAngleSetDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(199, 42);
      this.ControlBox = false;
      this.Controls.Add(this.B_OK);
      this.Controls.Add(this.TB_Angle);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "CAngleSetDlg";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "回転角度指定";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
