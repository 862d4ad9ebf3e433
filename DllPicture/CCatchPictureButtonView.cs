/*
 * Shows the placement values of the picture currently selected in a CMultiPicture and turns each
 * button or radio-button press into a call on that same object. ViewTextSet must run first. It
 * stores the CMultiPicture reference that every event handler below dereferences. It then fills
 * the text boxes and trimming radio buttons from CatchPicture, or blanks them when nothing is
 * selected. The handlers keep no state of their own; the step values passed, such as 1 or 10, are
 * the only values chosen here.
 */
using DllExifData;
using DllShare;
using System;
using System.Windows.Forms;

namespace DllPicture
{
    public partial class CCatchPictureButtonView : UserControl
    {
        /// <summary>
        /// Set only by ViewTextSet and null until then, so any handler that fires earlier throws.
        /// </summary>
        private CMultiPicture PB_Picture;       // 表示される画像が貼り付けられたボタン

        public CCatchPictureButtonView()
        {
            // After the designer builds the controls, the selection button group stays disabled
            // until ViewTextSet finds a picture. The full-size button stays hidden until
            // FullSizeButtonViewReq is called.
            InitializeComponent();

            // 選択画像の操作ボタン
            GB_Button.Enabled = false;

            // フルサイズ表示
            B_FullSize.Visible = false;
        }

        // フルサイズ表示
        public void FullSizeButtonViewReq()
        {
            // This is the only place B_FullSize becomes visible; the constructor hides it.
            B_FullSize.Visible = true;
        }


        // 表示
        public void ViewTextSet(CMultiPicture _PB_Picture)
        {
            // Stored before any Checked assignment below, because setting a trimming radio button
            // raises its CheckedChanged handler, which calls into PB_Picture. A null argument
            // throws on the next line.
            PB_Picture = _PB_Picture;

            // A null CatchPicture means no picture is selected; the else branch then blanks every
            // field and disables delete.
            if (PB_Picture.CatchPicture != null)
            {

                // 画面表示
                GB_Button.Enabled = true;
                L_FileName.Text = PB_Picture.CatchPicture.FileName;
                // Coordinates are rounded to whole units before display; for example, a start X of
                // 10.6 shows as 11.
                TB_左上X.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetStartPoint().X,0)) ;
                TB_左上Y.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetStartPoint().Y,0)) ;
                TB_右下X.Text = CFunction.ObjectToString(Math.Round(PB_Picture.CatchPicture.GetEndPoint().X, 0));
                TB_右下Y.Text = CFunction.ObjectToString(Math.Round(PB_Picture.CatchPicture.GetEndPoint().Y, 0));
                // The centre is the start point plus half the size, rounded once at the end: start
                // X 10.4 with width 5 gives 12.9, shown as 13.
                TB_中心X.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetStartPoint().X
                                            + PB_Picture.CatchPicture.GetSize().X / 2, 0));
                TB_中心Y.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetStartPoint().Y
                                            + PB_Picture.CatchPicture.GetSize().Y / 2, 0));
                TB_サイズX.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetSize().X,0)) ;
                TB_サイズY.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetSize().Y,0)) ;
                TB_回転角度.Text = CFunction.ObjectToString( Math.Round(PB_Picture.CatchPicture.GetAngle(),0)) ;
                // Shows the stacking position that the CMultiPicture reports, not a value stored
                // on the picture itself.
                TB_配置順序.Text = CFunction.ObjectToString( PB_Picture.GetCatchPictureSequence()) ;
                B_画像削除.Enabled = true;


                // Mirrors the picture's trimming type onto the radio buttons. Each assignment
                // raises that button's CheckedChanged handler when its state changes, so the
                // matching Set_F_トリミング_ method is called back on PB_Picture.
                switch (PB_Picture.CatchPicture.TrimmingLine.Type)
                {
                    case OBJECT_TYPE.NULL:
                        RB_トリミング_OFF.Checked = true;
                        break;
                    case OBJECT_TYPE.ELLIPSE:
                        RB_トリミング_円.Checked = true;
                        break;
                    case OBJECT_TYPE.RECTANGLE:
                        RB_トリミング_四角.Checked = true;
                        break;
                    case OBJECT_TYPE.DIAMOND:
                        RB_トリミング_ひし形.Checked = true;
                        break;
                    case OBJECT_TYPE.OCTAGON:
                        RB_トリミング_八角.Checked = true;
                        break;
                    case OBJECT_TYPE.FREEFIGURE:
                        RB_トリミング_任意図形.Checked = true;
                        break;
                }
            }
            else
            {
                // Fields are emptied rather than zeroed so no stale numbers remain. Afterwards the
                // free-figure change button is enabled from whatever radio state is left in place.
                GB_Button.Enabled = false;
                L_FileName.Text = "";
                TB_左上X.Text = "";
                TB_左上Y.Text = "";
                TB_右下X.Text = "";
                TB_右下Y.Text = "";
                TB_中心X.Text = "";
                TB_中心Y.Text = "";
                TB_サイズX.Text = "";
                TB_サイズY.Text = "";
                TB_回転角度.Text = "";
                TB_配置順序.Text = "";
                B_画像削除.Enabled = false;
            }

            // 画面表示
            B_任意図形変更.Enabled = RB_トリミング_任意図形.Checked;
        }

        // 位置管理ライン1-----------------------------------------------------------
        // [↑]ボタン押下
        private void B_移動上_Click(object sender, EventArgs e)
        {
            // Each move button forwards to the picture holder, which decides the step distance.
            PB_Picture.PictureUp();
        }
        // [→]ボタン押下
        private void B_移動右_Click(object sender, EventArgs e)
        {
            PB_Picture.PictureRight();
        }
        // [↓]ボタン押下
        private void B_移動下_Click(object sender, EventArgs e)
        {
            PB_Picture.PictureDown();
        }
        // [←]ボタン押下
        private void B_移動左_Click(object sender, EventArgs e)
        {
            PB_Picture.PictureLeft();
        }
        // [中央に配置]ボタン押下
        private void B_中央に配置_Click(object sender, EventArgs e)
        {
            // Centring is done entirely by the holder.
            PB_Picture.CenterSet() ;
        }


        // サイズ管理----------------------------------------------------------------
        // [大]ボタン押下
        private void B_サイズ大_Click(object sender, EventArgs e)
        {
            // +1 and -1 ask for one step larger or smaller; the holder chooses the step ratio.
            PB_Picture.SizeInc(1);
        }
        // [小]ボタン押下
        private void B_サイズ小_Click(object sender, EventArgs e)
        {
            PB_Picture.SizeInc(-1);
        }
        // [Full]ボタン押下
        private void B_FullSize_Click(object sender, EventArgs e)
        {
            // Reachable only after FullSizeButtonViewReq has made the button visible.
            PB_Picture.FullSize();
        }


        // 回転角度管理--------------------------------------------------------------
        // [左回転10]ボタン押下
        private void B_左回転10_Click(object sender, EventArgs e)
        {
            // Negative values rotate left and positive values rotate right, in steps of 10 or 1,
            // one per button.
            PB_Picture.IncAngleAct(-10);
        }
        // [左回転1]ボタン押下
        private void B_左回転1_Click(object sender, EventArgs e)
        {
            PB_Picture.IncAngleAct(-1);
        }
        // [右回転1]ボタン押下
        private void B_右回転1_Click(object sender, EventArgs e)
        {
            PB_Picture.IncAngleAct(1);
        }
        // [右回転10]ボタン押下
        private void B_右回転10_Click(object sender, EventArgs e)
        {
            PB_Picture.IncAngleAct(10);
        }


        // 配置順序管理--------------------------------------------------------------
        // [下]ボタン押下
        private void B_配置順序下_Click(object sender, EventArgs e)
        {
            // DownSet and UpSet change the stacking order; the displayed order in TB_配置順序 changes
            // only through ViewTextSet.
            PB_Picture.DownSet();
        }
        // [上]ボタン押下
        private void B_配置順序上_Click(object sender, EventArgs e)
        {
            PB_Picture.UpSet();
        }


        // トリミング----------------------------------------------------------------
        // [サイズ制限]をチェック
        private void CB_サイズ制限_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the new check state straight through; the holder keeps the flag.
            PB_Picture.Set_F_サイズ制限(CB_サイズ制限.Checked);
        }
        // [OFF]をチェック
        private void RB_トリミング_OFF_CheckedChanged(object sender, EventArgs e)
        {
            // Each trimming handler runs on every change of its button's state, so a false value
            // arrives when the button is cleared.
            PB_Picture.Set_F_トリミング_OFF(RB_トリミング_OFF.Checked);
        }
        // [円]をチェック
        private void RB_トリミング_円_CheckedChanged(object sender, EventArgs e)
        {
            PB_Picture.Set_F_トリミング_円(RB_トリミング_円.Checked);
        }
        // [四角]をチェック
        private void RB_トリミング_四角_CheckedChanged(object sender, EventArgs e)
        {
            PB_Picture.Set_F_トリミング_四角(RB_トリミング_四角.Checked);
        }
        // [ひし形]をチェック
        private void RB_トリミング_ひし形_CheckedChanged(object sender, EventArgs e)
        {
            PB_Picture.Set_F_トリミング_ひし形(RB_トリミング_ひし形.Checked);
        }
        // [八角]をチェック
        private void RB_トリミング_八角_CheckedChanged(object sender, EventArgs e)
        {
            PB_Picture.Set_F_トリミング_八角(RB_トリミング_八角.Checked);
        }
        // [任意図形]をチェック
        private void RB_トリミング_任意図形_CheckedChanged(object sender, EventArgs e)
        {
            PB_Picture.Set_F_トリミング_任意図形(RB_トリミング_任意図形.Checked);
        }
        // [変更]ボタン押下
        private void B_任意図形変更_Click(object sender, EventArgs e)
        {
            // Opens free-figure editing through the holder; ViewTextSet enables this button only
            // while 任意図形 is checked.
            PB_Picture.FreePictureChg();
        }


        // 画像削除------------------------------------------------------------------
        // [画像削除]ボタン押下
        private void B_画像削除_Click(object sender, EventArgs e)
        {
            // Removal is done by the holder; this view's fields are not cleared here.
            PB_Picture.PictureRemove();
        }


    }
}
