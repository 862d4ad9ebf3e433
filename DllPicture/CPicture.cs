/*
 * Shows a bitmap from a CDIBData stream with zoom and pan, and lets the user place, drag, resize,
 * edit and delete text objects drawn over it. Mouse events are turned into bitmap coordinates with
 * SrcToBitMap, handled by the text logic here, and passed to the IPicture given to InitSetStreem
 * or SetStreem, whose return values decide whether the view is redrawn. TextObjectList holds the
 * texts, and after each change UpdatePictureObject copies them into the base class's object list
 * for painting. The click, press and move handlers do nothing until an IPicture has been set.
 */
namespace DllPicture
{
    using DllShare;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class CPicture : CPictureBase
    {
        /// <summary>
        /// Receives forwarded mouse, wheel and scale-change events; it stays null until SetStreem
        /// runs.
        /// </summary>
        private IPicture PictureInterfase;
        /// <summary>
        /// While true, the next left press opens a CText dialog to place a new text there; that
        /// press clears it either way, and a right press cancels it.
        /// </summary>
        private bool StringPaintMode;
        internal List<CPictureObject> TextObjectList = new List<CPictureObject>();
        /// <summary>
        /// Index into TextObjectList of the text picked by the last press or wheel, or negative
        /// when none was hit.
        /// </summary>
        private int SelectTextObjectNumber = -1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;

        public CPicture()
        {
            this.InitializeComponent();
            this.Paint += new PaintEventHandler(this.PB_MainPicture_Paint);
            this.MouseClick += new MouseEventHandler(this.PB_MainPicture_MouseClick);
            this.MouseDown += new MouseEventHandler(this.PB_MainPicture_MouseDown);
            this.MouseMove += new MouseEventHandler(this.PB_MainPicture_MouseMove);
            this.MouseUp += new MouseEventHandler(this.PB_MainPicture_MouseUp);
            this.MouseDoubleClick += new MouseEventHandler(this.PB_MainPicture_MouseDoubleClick);
        }

        /// <summary>
        /// Draws the text objects with RealViewObject onto an image decoded from
        /// DIBData.GetBitMapDataAll.
        /// </summary>
        public Image GetViewImage()
        {
            // 表示中の画像とは別に作る(呼び出し側が破棄する)
            Image ViewImage = Image.FromStream(this.DIBData.GetBitMapDataAll());
            using (Graphics graphics = Graphics.FromImage(ViewImage))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                this.RealViewObject(graphics, this.TextObjectList);
            }
            return ViewImage;
        }

        public bool GetStringPaintMode()
        {
            return this.StringPaintMode;
        }

        /// <summary>
        /// PictureMoveInit runs on the new data before SetStreem calls ChangeStream; keep this
        /// order.
        /// </summary>
        public void InitSetStreem(IPicture form, CDIBData DIBData)
        {
            base.PictureMoveInit(DIBData);
            this.SetStreem(form, DIBData);
        }

        /// <summary>
        /// Sets the cursor for text work and, while the left button drags a selected text, moves
        /// that text to the pointer. Every path returns false, so PB_MainPicture_MouseMove always
        /// goes on to offer the move to the IPicture.
        /// </summary>
        public bool Picture_MouseMove(MouseEventArgs e, PointF BitMapPoint)
        {
            if (this.StringPaintMode)
            {
                this.Cursor = CursorSelectText;
                return false;
            }
            if (e.Button == MouseButtons.None)
            {
                if (GetMousePositionText(BitMapPoint, this.TextObjectList) >= 0)
                {
                    this.Cursor = CursorSelectText;
                    return false;
                }
            }
            else if ((e.Button == MouseButtons.Left) && (this.SelectTextObjectNumber >= 0))
            {
                this.TextObjectList[this.SelectTextObjectNumber].Point1 = BitMapPoint;
                this.UpdatePictureObject(true);
            }
            this.Cursor = Cursors.Default;
            return false;
        }

        /// <summary>
        /// Multiplies the scale by Zoom and, above 1, cuts it to a whole number. If that leaves it
        /// unchanged it moves one step in Zoom's direction: from 2 with Zoom 1.2, 2.4 becomes 2 and
        /// then 3; with Zoom 0.8, 1.6 becomes 1 and stays 1. Below 1 nothing is rounded, so 1 × 0.8
        /// gives 0.8. The result is then held between 1/32 and 64.
        /// </summary>
        public void PictureZoom(PointF BitMapPoint, Point Src, float Zoom)
        {
            float OldScale = base.ViewScale;
            base.ViewScale *= Zoom;
            if (base.ViewScale > 1f)
            {
                base.ViewScale = (int)base.ViewScale;
                if (base.ViewScale == OldScale)
                {
                    if (Zoom > 1f)
                    {
                        base.ViewScale++;
                    }
                    else if (Zoom < 1f)
                    {
                        base.ViewScale--;
                        if (base.ViewScale < 1f)
                        {
                            base.ViewScale = 1f;
                        }
                    }
                }
            }
            if (base.ViewScale < 0.03125)
            {
                base.ViewScale = 0.03125f;
            }
            else if (base.ViewScale > 64f)
            {
                base.ViewScale = 64f;
            }
            // If the scale did not change, for example because it was already held at 64, only a
            // refresh and the notice follow.
            if (base.ViewScale != OldScale)
            {
                this.SetBitMapPoint(BitMapPoint, Src);
                // A scale above 1 on either side takes the ChangeStream path: 1 to 2 or 2 to 1
                // does, while 0.5 to 0.4 only refreshes.
                if ((base.ViewScale > 1f) || (OldScale > 1f))
                {
                    this.ChangeStream();
                    this.PictureInterfaseScalechaneReq(BitMapPoint);
                    return;
                }
            }
            this.Refresh();
            this.PictureInterfaseScalechaneReq(BitMapPoint);
        }

        private void PictureInterfaseScalechaneReq(PointF BitMapPoint)
        {
            if (this.PictureInterfase != null)
            {
                this.PictureInterfase.Picture_ScaleChange(BitMapPoint);
            }
        }

        public void PB_MainPicture_MouseWheel(object sender, MouseEventArgs e)
        {
            // e.Location is treated as a point in the parent's client area, so the control's
            // Location is subtracted; points on or outside the border are ignored.
            Point src = new Point(e.Location.X - base.Location.X, e.Location.Y - base.Location.Y);
            if ((((src.X > 0) && (src.X < base.Size.Width)) && (src.Y > 0)) && (src.Y < base.Size.Height))
            {
                PointF BitMapPoint = this.SrcToBitMap(src);
                // A wheel over a text resizes it with TextZoom instead of zooming; elsewhere the
                // IPicture may take the wheel first, and a true return only redraws.
                this.SelectTextObjectNumber = GetMousePositionText(BitMapPoint, this.TextObjectList);
                if (this.SelectTextObjectNumber >= 0)
                {
                    this.TextObjectList[this.SelectTextObjectNumber].TextZoom(e.Delta);
                    this.UpdatePictureObject(true);
                }
                else
                {
                    if (this.PictureInterfase != null)
                    {
                        if (this.PictureInterfase.Picture_MouseWheel(e, BitMapPoint))
                        {
                            base.ChangeView();
                            return;
                        }
                    }
                    // A negative delta zooms in by 1.2 and a positive one zooms out by 0.8, both
                    // passing the point under the cursor.
                    if (e.Delta != 0)
                    {
                        if (e.Delta < 0)
                        {
                            this.PictureZoom(BitMapPoint, src, 1.2f);
                        }
                        else
                        {
                            this.PictureZoom(BitMapPoint, src, 0.8f);
                        }
                    }
                }
            }
        }

        public override void MapChangeMessage_Tick()
        {
            this.PictureInterfase.Picture_PictureChange();
        }

        /// <summary>
        /// Texts are dropped before the new data loads, so the previous picture's texts are not
        /// drawn on the new one.
        /// </summary>
        public void ResetStreem(IPicture form, CDIBData DIBData)
        {
            this.TextObjectList.Clear();
            this.InitSetStreem(form, DIBData);
        }

        /// <summary>
        /// Leaves TextObjectList alone and skips PictureMoveInit, unlike ResetStreem and
        /// InitSetStreem.
        /// </summary>
        public void SetStreem(IPicture form, CDIBData _DIBData)
        {
            this.DIBData = _DIBData;
            this.PictureInterfase = form;
            this.ChangeStream();
        }

        public void SetStringPaintMode(bool Flag)
        {
            this.StringPaintMode = Flag;
        }

        /// <summary>
        /// The base list is cleared and refilled, not appended to, so removed or moved texts leave
        /// nothing behind; pass false to put off the repaint.
        /// </summary>
        public void UpdatePictureObject(bool ReqRefresh)
        {
            base.ClearPictureObjects();
            base.AddPictureObject(this.TextObjectList);
            if (ReqRefresh)
            {
                this.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }

        private void PB_MainPicture_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.PictureInterfase != null)
            {
                PointF BitMapPoint = this.SrcToBitMap(e.Location);
                this.PictureInterfase.Picture_MouseClick(BitMapPoint, e.Location, e.Button);
            }
        }

        /// <summary>
        /// Runs even without an IPicture; the dialog edits the list entry it is given.
        /// </summary>
        private void PB_MainPicture_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PointF BitMapPoint = this.SrcToBitMap(e.Location);
            int Number = GetMousePositionText(BitMapPoint, this.TextObjectList);
            if (Number >= 0)
            {
                CText text = new CText(this.TextObjectList[Number]);
                if (text.ShowDialog() == DialogResult.OK)
                {
                    Refresh();
                }
                text.Dispose();
            }
        }

        private void PB_MainPicture_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.PictureInterfase != null)
            {
                PointF BitMapPoint = this.SrcToBitMap(e.Location);
                // The IPicture sees each press before any text handling.
                this.PictureInterfase.Picture_MouseDown(e, BitMapPoint);
                if (e.Button == MouseButtons.Left)
                {
                    // One attempt per press: a cancelled dialog or empty text adds nothing, and
                    // the mode ends anyway.
                    if (this.StringPaintMode)
                    {
                        CText text = new CText();
                        if ((text.ShowDialog() == DialogResult.OK) && !string.IsNullOrEmpty(text.TextObject.Name))
                        {
                            text.TextObject.Point1 = BitMapPoint;
                            this.TextObjectList.Add(text.TextObject);
                            this.UpdatePictureObject(true);
                        }
                        this.StringPaintMode = false;
                    }
                    else
                    {
                        // A press on a text selects it for dragging; otherwise, when moving is on,
                        // the current centre and press point are saved as the origin of a pan.
                        this.SelectTextObjectNumber = GetMousePositionText(BitMapPoint, this.TextObjectList);
                        if (this.SelectTextObjectNumber >= 0)
                        {
                            this.UpdatePictureObject(true);
                        }
                        else if (fPictureMove)
                        {
                            MouseDownBitMapCenter = BitMapCenter;
                            MouseDownSrcPoint = e.Location;
                            MouseLeftButtonDown = true;
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right press cancels placing mode; on a text it asks before removing and
                    // redraws whatever the answer.
                    if (this.StringPaintMode)
                    {
                        this.SetStringPaintMode(false);
                    }
                    else
                    {
                        int SelectObjectNumber = GetMousePositionText(BitMapPoint, this.TextObjectList);
                        if (SelectObjectNumber >= 0)
                        {
                            if (MessageBox.Show("テキストを削除しますか？", "テキスト削除確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                this.TextObjectList.RemoveAt(SelectObjectNumber);
                            }
                            this.UpdatePictureObject(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries handlers in order: the text logic here, then the IPicture (true means it handled
        /// the move and the view is redrawn), then panning.
        /// </summary>
        private void PB_MainPicture_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.PictureInterfase != null)
            {
                PointF BitMapPoint = this.SrcToBitMap(e.Location);
                if (this.Picture_MouseMove(e, BitMapPoint))
                {
                    Refresh();
                }
                else if (this.PictureInterfase.Picture_MouseMove(e, BitMapPoint))
                {
                    base.ChangeView();
                }
                else
                {
                    if (fPictureMove && (e.Button == MouseButtons.Left))
                    {
                        if (MouseLeftButtonDown)
                        {
                            // The offset is the screen distance dragged divided by the scale: at
                            // scale 2, dragging 10 pixels right lowers BitMapCenter.X by 5, so the
                            // image follows the pointer.
                            BitMapCenter.X = MouseDownBitMapCenter.X + ((MouseDownSrcPoint.X - e.Location.X) / base.ViewScale);
                            BitMapCenter.Y = MouseDownBitMapCenter.Y + ((MouseDownSrcPoint.Y - e.Location.Y) / base.ViewScale);
                            base.ChangeView();
                        }
                    }
                }
            }
        }

        private void PB_MainPicture_MouseUp(object sender, MouseEventArgs e)
        {
            // Cleared before the null check so a pan ends on release even without an IPicture.
            base.MouseLeftButtonDown = false;
            if (this.PictureInterfase != null)
            {
                PointF BitMapPoint = this.SrcToBitMap(e.Location);
                this.PictureInterfase.Picture_MouseUp(e, BitMapPoint, e.Button);
            }
        }

        private void PB_MainPicture_Paint(object sender, PaintEventArgs e)
        {
            this.PicturePaint(e.Graphics);
        }
    }
}
