/*
 * An about dialog built on CVersionDlg. The constructor sets the icon and window layout, then lets
 * InitSet fill the shared content from the given CShareData. The static GetShareData builds the
 * CShareData that CMainForm creates in Load and passes to this dialog and to the version and
 * report helpers.
 */
using DllShare;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MapRotation {
  /// <summary>
  /// バージョン情報表示ダイアログクラスです。
  /// </summary>
  public class Cバージョン情報 : CVersionDlg {

    /// <summary>
    /// コンポーネントのコレクションです。
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    /// <summary>
    /// Cバージョン情報クラスのコンストラクタです。
    /// </summary>
    public Cバージョン情報(DllShare.CShareData _ShareData) {
      // Must run before InitSet so that PB_Icon and the form exist when the shared settings are
      // applied.
      InitializeComponent();
      
      //全共通設定
      InitSet(_ShareData);
    }

    /// <summary>
    /// バージョン情報を作る
    /// </summary>
    internal static CShareData GetShareData() {
      // Each call returns a new instance. CMainForm calls it once in Load and keeps that result
      // for the whole session.
      return new DllShare.CShareData(
        "回転専科", //AppName
        "2.2.5", //Version
        "2020/04/15", //Date
        2012, //CopyrightYear
        "DONATE_CODE_PLACEHOLDER", //DonateCode
        "SHOP_CODE_PLACEHOLDER",
        30, 600, 500 //startUpMS,Width,Height
      );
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
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cバージョン情報));
      ((System.ComponentModel.ISupportInitialize)(this.PB_Icon)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.PB_Icon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      // 
      // Cバージョン情報
      // 
      this.ClientSize = new System.Drawing.Size(358, 127);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "Cバージョン情報";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      ((System.ComponentModel.ISupportInitialize)(this.PB_Icon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion


  }
}
