/*
 * Shows a bitmap in a pan-and-zoom picture box and draws shape and text overlays on top of it. The
 * view is held in two values: ViewScale, and BitMapCenter, the bitmap coordinate shown at the
 * middle of the control; BitMapToSrc, SrcToBitMap and GetBitMapStart convert between bitmap and
 * screen coordinates from these. ViewInit sets the view, ChangeStream loads the image from DIBData
 * (only the visible part when zoomed past 1:1), and PicturePaint draws the image and then the
 * overlay list. Hit tests work in bitmap coordinates, and the text hit test uses rectangles stored
 * by the last paint. A 200 ms timer, restarted on each view change, calls the overridable
 * MapChangeMessage_Tick once movement stops.
 */
using DllShare;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DllPicture
{
    public class CPictureBase : CPictureBoxEx
    {
        /// <summary>
        /// Holds the whole bitmap when ViewScale is 1 or less, or only the cropped, already-scaled
        /// visible area when ViewScale is above 1; GraphicsImageSet draws it differently in the two
        /// cases.
        /// </summary>
        protected Image BitMapPicture = null;           // View Bitmap
        protected CDIBData DIBData = null;              // BitMap Data
        protected float ViewScale = 1;                  // View Scale
        /// <summary>
        /// Bitmap coordinate that is drawn at the center of the control; panning changes this, not
        /// the image.
        /// </summary>
        protected PointF BitMapCenter = new PointF();// Image Center
        /// <summary>
        /// Last center and scale seen by PicturePaint, used to tell whether the view changed since
        /// the previous paint. OldViewScale starts at 0, so the first paint with an image always
        /// starts the timer.
        /// </summary>
        PointF OldBitMapCenter = new PointF();          // Old Image Center
        float OldViewScale;
        protected bool fPictureMove = false;
        protected PointF MouseDownBitMapCenter = new PointF();
        protected Point MouseDownSrcPoint = new Point();
        protected bool MouseLeftButtonDown = false;
        /// <summary>
        /// Debounce timer; PicturePaint restarts it on every view change, so MapChangeMessage_Tick
        /// runs only after 200 ms without further change.
        /// </summary>
        private System.Windows.Forms.Timer T_MapChangeMessage;
        /// <summary>
        /// Overlays drawn by ViewObject, in list order, so later objects paint over earlier ones.
        /// </summary>
        List<CPictureObject> PictureObjects = new List<CPictureObject>();
        // マウスカーソル(移動のたびに作らない)
        protected static readonly Cursor CursorSelectText = new Cursor(new MemoryStream(Properties.Resources.CursorSelectText));
        protected static readonly Cursor CursorTate = new Cursor(new MemoryStream(Properties.Resources.CursorTate));
        protected static readonly Cursor CursorYoko = new Cursor(new MemoryStream(Properties.Resources.CursorYoko));
        protected static readonly Cursor CursorMaru = new Cursor(new MemoryStream(Properties.Resources.CursorMaru));
        private IContainer components = null;
        public CPictureBase()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Resets for a new image: clears the picture box's own image location and the overlay
        /// list, then fits the view to the new data.
        /// </summary>
        public void PictureMoveInit(CDIBData DIBData)
        {
            ImageLocation = null;
            ClearPictureObjects();
            ViewInit(DIBData);
        }
        /// <summary>
        /// Chooses the largest scale at which the whole bitmap fits the control, but never enlarges
        /// past 1:1, and centers the view on the bitmap. Example: control 800x600, bitmap 1600x900
        /// gives min(0.5, 0.667) = 0.5 and center (800, 450); a 400x300 bitmap would give 2, capped
        /// to 1.
        /// </summary>
        public void ViewInit(CDIBData DIBData)
        {
            ViewScale = Math.Min((float)Size.Width / DIBData.GetDIBWidth(), (float)Size.Height / DIBData.GetDIBHeight());
            if (ViewScale > 1)
            {
                ViewScale = 1;
            }
            BitMapCenter = new Point(DIBData.GetDIBWidth() / 2, DIBData.GetDIBHeight() / 2);
        }
        /// <summary>
        /// Rebuilds BitMapPicture from DIBData and repaints; does nothing while DIBData is null.
        /// </summary>
        public void ChangeStream()
        {
            if (DIBData != null)
            {
                // Above 1:1, only the visible area is requested, already scaled to the control
                // size from the top-left bitmap point given by GetBitMapStart, so it must be
                // rebuilt whenever the view moves.
                if (ViewScale > 1)
                {
                    using (MemoryStream stream = DIBData.GetViewBitMapData(Size, GetBitMapStart(), ViewScale))
                    {
                        if (BitMapPicture != null)
                        {
                            BitMapPicture.Dispose();
                            BitMapPicture = null;
                        }
                        // Mono では24bitの画像を左上(0,0)に等倍で描くと何も描かれないので32bitにする
                        using (Image ViewImage = Image.FromStream(stream))
                        {
                            // Copying into a new Bitmap lets the stream and the loaded image be
                            // disposed here, since an image made by Image.FromStream needs its
                            // stream to stay open.
                            BitMapPicture = new Bitmap(ViewImage);
                        }
                    }
                }
                else
                {
                    // At 1:1 or below, the whole bitmap is loaded once and scaled while drawing,
                    // so panning and zooming in this range only need a repaint.
                    using (MemoryStream stream = DIBData.GetBitMapDataAll())
                    {
                        if (BitMapPicture != null)
                        {
                            BitMapPicture.Dispose();
                        }
                        try
                        {
                            // 上と同じく32bitにする(全画面表示は等倍で左上から描く)
                            using (Image ViewImage = Image.FromStream(stream))
                            {
                                BitMapPicture = new Bitmap(ViewImage);
                            }
                        }
                        catch (Exception ex)
                        {
                            // On a load failure no picture is kept, so PicturePaint draws nothing
                            // until a later load succeeds.
                            BitMapPicture = null;
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                Refresh();
            }
        }
        /// <summary>
        /// Call after changing ViewScale or BitMapCenter: above 1:1 the cropped bitmap no longer
        /// matches the view and must be reloaded; otherwise a repaint is enough.
        /// </summary>
        public void ChangeView()
        {
            if (ViewScale > 1)
            {
                ChangeStream();
            }
            else
            {
                Refresh();
            }
        }
        /// <summary>
        /// Above 1:1 the bitmap is already cropped and scaled, so it is drawn at the control's
        /// top-left at its own size. Otherwise bitmap (0,0) is placed where BitMapToSrc would put
        /// it. Example: control 800x600, scale 0.5, center (800,450) gives x = 400 - 400 = 0, y =
        /// 300 - 225 = 75, drawn 800x450.
        /// </summary>
        private void GraphicsImageSet(Graphics Graphics)
        {
            if (ViewScale > 1)
            {
                Graphics.DrawImage(BitMapPicture, 0, 0, BitMapPicture.Width, BitMapPicture.Height);
            }
            else
            {
                int x = (int)(Size.Width / 2f - BitMapCenter.X * ViewScale);
                int y = (int)(Size.Height / 2f - BitMapCenter.Y * ViewScale);
                Graphics.DrawImage(BitMapPicture, x, y, BitMapPicture.Width * ViewScale, BitMapPicture.Height * ViewScale);
            }
        }

        public void ClearPictureObjects() { PictureObjects.Clear(); }
        public void AddPictureObject(CPictureObject Spot)
        {
            PictureObjects.Add(Spot);
        }

        public void AddPictureObject(List<CPictureObject> Spots)
        {
            for (int i = 0; i < Spots.Count; i++)
            {
                PictureObjects.Add(Spots[i]);
            }
        }

        public void DeletePictureObject(CPictureObject Spot)
        {
            PictureObjects.Remove(Spot);
        }
        /// <summary>
        /// Draws the image, then the overlays on top, then checks for a view change. Nothing is
        /// drawn while no picture is loaded, and the timer is not started either.
        /// </summary>
        internal void PicturePaint(Graphics Graphics)
        {
            if (BitMapPicture != null)
            {
                GraphicsImageSet(Graphics);

                Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                ViewObject(Graphics);
                if (BitMapCenter != OldBitMapCenter || ViewScale != OldViewScale)
                {
                    OldBitMapCenter = BitMapCenter;
                    OldViewScale = ViewScale;
                    // Stop and Start restart the 200 ms wait, so continuous dragging keeps
                    // postponing the notification.
                    T_MapChangeMessage.Stop();
                    T_MapChangeMessage.Interval = 200;
                    T_MapChangeMessage.Start();
                }
            }
        }
        /// <summary>
        /// Converts each overlay's bitmap coordinates to screen coordinates and draws it by type.
        /// Types not listed in the switch are skipped.
        /// </summary>
        internal void ViewObject(Graphics Graphics)
        {
            foreach (CPictureObject PickObject in PictureObjects)
            {
                switch (PickObject.Type)
                {
                    case OBJECT_TYPE.LABEL:
                    case OBJECT_TYPE.TEXT:
                        if (ViewScale > 0)
                        {
                            Point PointP1 = BitMapToSrc(PickObject.Point1);
                            // The font size is multiplied by the scale so text keeps the same size
                            // relative to the bitmap as the view zooms.
                            Font Font = new Font(PickObject.LabelFontName, PickObject.LabelSize * ViewScale);
                            SolidBrush Brush = new SolidBrush(ColorTranslator.FromWin32(PickObject.LabelLineColor));

                            System.Drawing.Drawing2D.GraphicsPath Path = new System.Drawing.Drawing2D.GraphicsPath();
                            StringFormat Format = new StringFormat();
                            // LABEL is centered on Point1 in both directions; TEXT starts at
                            // Point1 and is centered only vertically.
                            if (PickObject.Type == OBJECT_TYPE.LABEL)
                            {
                                Format.Alignment = StringAlignment.Center;
                                Format.LineAlignment = StringAlignment.Center;
                            }
                            else
                            {
                                Format.LineAlignment = StringAlignment.Center;
                            }
                            if (PickObject.LabelVertical == false)
                            {
                                Format.FormatFlags = 0;
                            }
                            else
                            {
                                Format.FormatFlags = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical;
                            }
                            Path.AddString(PickObject.Name, Font.FontFamily, (int)Font.Style, Font.Height, PointP1, Format);
                            // The outline is drawn before the fill, so the fill covers the inner
                            // half of the stroke and leaves a border of one sixteenth of the font
                            // height around the letters.
                            if (PickObject.LabelBordering)
                            {
                                Pen p = new Pen(ColorTranslator.FromWin32(PickObject.LabelBkColor), Font.Height / 8);
                                p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                                Graphics.DrawPath(p, Path);
                                p.Dispose();
                            }
                            Graphics.FillPath(Brush, Path);
                            // Stores the text bounds converted back to bitmap coordinates;
                            // GetMousePositionText hit-tests against this, so it reflects the last
                            // paint.
                            PickObject.LabelRectangle = SrcToBitMap(Path.GetBounds());
                            Path.Dispose();
                            Format.Dispose();
                            Brush.Dispose();
                            Font.Dispose();
                        }
                        break;

                    case OBJECT_TYPE.LINE:
                        {
                            Point PointP1 = BitMapToSrc(PickObject.Point1);
                            Point PointP2 = BitMapToSrc(PickObject.Point2);
                            Pen Pen = new Pen(ColorTranslator.FromWin32(PickObject.LabelLineColor), PickObject.Size);
                            Graphics.DrawLine(Pen, PointP1, PointP2);
                            Pen.Dispose();
                        }
                        break;

                    case OBJECT_TYPE.ELLIPSE:
                        {
                            Point PointP1 = BitMapToSrc(PickObject.Point1);
                            Point PointP2 = BitMapToSrc(PickObject.Point2);
                            Pen Pen = new Pen(ColorTranslator.FromWin32(PickObject.LabelLineColor), PickObject.Size);
                            // Point1 is used as the top-left corner and Point2 minus Point1 as the
                            // size.
                            Graphics.DrawEllipse(Pen, PointP1.X, PointP1.Y, PointP2.X - PointP1.X, PointP2.Y - PointP1.Y);
                            Pen.Dispose();
                        }
                        break;

                    case OBJECT_TYPE.RECTANGLE:
                        {
                            Point PointP1 = BitMapToSrc(PickObject.Point1);
                            Point PointP2 = BitMapToSrc(PickObject.Point2);
                            Pen Pen = new Pen(ColorTranslator.FromWin32(PickObject.LabelLineColor), PickObject.Size);
                            Graphics.DrawRectangle(Pen, PointP1.X, PointP1.Y, PointP2.X - PointP1.X, PointP2.Y - PointP1.Y);
                            Pen.Dispose();
                        }
                        break;

                    case OBJECT_TYPE.DIAMOND:
                        {
                            Point PointP1 = BitMapToSrc(PickObject.Point1);
                            Point PointP2 = BitMapToSrc(PickObject.Point2);
                            // The diamond's corner points come from the two screen corners through
                            // CPictureObject.GetDiamondPoints.
                            PointF[] DiamondPoints = CPictureObject.GetDiamondPoints(PointP1, PointP2);
                            Pen Pen = new Pen(ColorTranslator.FromWin32(PickObject.LabelLineColor), PickObject.Size);
                            Graphics.DrawPolygon(Pen, DiamondPoints);
                            Pen.Dispose();
                        }
                        break;

                    case OBJECT_TYPE.OCTAGON:
                        {
                            Point PointP1 = BitMapToSrc(PickObject.Point1);
                            Point PointP2 = BitMapToSrc(PickObject.Point2);
                            PointF[] OctagonPoints = CPictureObject.GetOctagonPoints(PointP1, PointP2);
                            Pen Pen = new Pen(ColorTranslator.FromWin32(PickObject.LabelLineColor), PickObject.Size);
                            Graphics.DrawPolygon(Pen, OctagonPoints);
                            Pen.Dispose();
                        }
                        break;

                    case OBJECT_TYPE.FREEFIGURE:
                        {
                            PointF[] Points = new PointF[PickObject.PointList.Count];
                            for (int i = 0; i < Points.Length; i++)
                            {
                                Points[i] = BitMapToSrc(PickObject.PointList[i]);
                            }
                            Pen Pen = new Pen(ColorTranslator.FromWin32(PickObject.LabelLineColor), PickObject.Size);
                            // Draws a closed curve through every point of PointList, with
                            // curvature set by the object's Tension.
                            Graphics.DrawClosedCurve(Pen, Points, PickObject.Tension, System.Drawing.Drawing2D.FillMode.Alternate);
                            Pen.Dispose();
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Draws only LABEL and TEXT objects, using bitmap coordinates and font sizes directly,
        /// with no view transform, so the Graphics must be in bitmap pixels. Unlike ViewObject it
        /// does not update LabelRectangle.
        /// </summary>
        internal void RealViewObject(Graphics Graphics, List<CPictureObject> PictureObjects)
        {
            foreach (CPictureObject PickObject in PictureObjects)
            {
                if (PickObject.Type == OBJECT_TYPE.LABEL || PickObject.Type == OBJECT_TYPE.TEXT)
                {
                    if (ViewScale > 0)
                    {
                        Font Font = new Font(PickObject.LabelFontName, PickObject.LabelSize);
                        SolidBrush Brush = new SolidBrush(ColorTranslator.FromWin32(PickObject.LabelLineColor));
                        System.Drawing.Drawing2D.GraphicsPath Path = new System.Drawing.Drawing2D.GraphicsPath();
                        StringFormat Format = new StringFormat() { Alignment = PickObject.Type == OBJECT_TYPE.LABEL ? StringAlignment.Center : StringAlignment.Near, LineAlignment = StringAlignment.Center };
                        if (PickObject.LabelVertical == false)
                        {
                            Format.FormatFlags = 0;
                        }
                        else
                        {
                            Format.FormatFlags = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical;
                        }
                        Path.AddString(PickObject.Name, Font.FontFamily, (int)Font.Style, Font.Height, PickObject.Point1, Format);
                        if (PickObject.LabelBordering)
                        {
                            Pen p = new Pen(ColorTranslator.FromWin32(PickObject.LabelBkColor), Font.Height / 8);
                            p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                            Graphics.DrawPath(p, Path);
                            p.Dispose();
                        }
                        Graphics.FillPath(Brush, Path);
                        Path.Dispose();
                        Format.Dispose();
                        Brush.Dispose();
                        Font.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Stops the timer so the notification runs once per settled change, then calls the
        /// overridable hook.
        /// </summary>
        private void T_MapChangeMessage_Tick(object sender, EventArgs e)
        {
            T_MapChangeMessage.Stop();
            MapChangeMessage_Tick();
        }

        /// <summary>
        /// Called once the view has stopped changing for 200 ms; the base version does nothing.
        /// </summary>
        public virtual void MapChangeMessage_Tick()
        {
        }
        public void SetPictureMoveMode(bool mode)
        {
            fPictureMove = mode;
        }
        /// <summary>
        /// Returns the index of the first object whose LabelRectangle contains the bitmap point, or
        /// -1. The rectangles come from the last ViewObject paint, so objects not yet painted are
        /// not found.
        /// </summary>
        public int GetMousePositionText(PointF BitMapPoint, List<CPictureObject> TextObject)
        {
            for (int i = 0; i < TextObject.Count; i++)
            {
                if (TextObject[i].LabelRectangle.Contains(BitMapPoint))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Finds which edge handle of a shape is under a bitmap point: 1 and 2 are the Point1.X and
        /// Point2.X sides, 3 and 4 the Point1.Y and Point2.Y sides, 100 plus the index for a
        /// free-figure vertex, and 0 for no hit or for other types. Side checks come first, so a
        /// corner returns 1 or 2.
        /// </summary>
        public int GetMousePosition(PointF BitMapPoint, CPictureObject Object)
        {
            // Tolerance in bitmap pixels, about 10 screen pixels at any zoom. Example: scale 0.5
            // gives 20 + 1 = 21; scale 2 gives 5 + 1 = 6.
            int d = (int)(10 / ViewScale) + 1;
            switch (Object.Type)
            {
                case OBJECT_TYPE.ELLIPSE:
                case OBJECT_TYPE.DIAMOND:
                    // Ellipses and diamonds have side handles only near the midpoints of their
                    // sides, within three times the tolerance of the middle.
                    if (System.Math.Abs((Object.Point1.Y + Object.Point2.Y) / 2 - BitMapPoint.Y) < d * 3)
                    {
                        if (System.Math.Abs(Object.Point1.X - BitMapPoint.X) < d)
                        { return 1; }
                        else if (System.Math.Abs(Object.Point2.X - BitMapPoint.X) < d)
                        { return 2; }
                    }
                    if (System.Math.Abs((Object.Point1.X + Object.Point2.X) / 2 - BitMapPoint.X) < d * 3)
                    {
                        if (System.Math.Abs(Object.Point1.Y - BitMapPoint.Y) < d)
                        { return 3; }
                        else if (System.Math.Abs(Object.Point2.Y - BitMapPoint.Y) < d)
                        { return 4; }
                    }
                    break;
                case OBJECT_TYPE.RECTANGLE:
                    // Rectangle sides count along their whole length; the range test expects
                    // Point1 to be the smaller corner.
                    if (BitMapPoint.Y >= Object.Point1.Y && BitMapPoint.Y <= Object.Point2.Y)
                    {
                        if (System.Math.Abs(Object.Point1.X - BitMapPoint.X) < d)
                        { return 1; }
                        else if (System.Math.Abs(Object.Point2.X - BitMapPoint.X) < d)
                        { return 2; }
                    }
                    if (BitMapPoint.X >= Object.Point1.X && BitMapPoint.X <= Object.Point2.X)
                    {
                        if (System.Math.Abs(Object.Point1.Y - BitMapPoint.Y) < d)
                        { return 3; }
                        else if (System.Math.Abs(Object.Point2.Y - BitMapPoint.Y) < d)
                        { return 4; }
                    }
                    break;
                case OBJECT_TYPE.OCTAGON:
                    // Octagon sides count only in the middle half of their span. Example: Point1.Y
                    // = 0, Point2.Y = 100 accepts Y from 25 to 75.
                    if (BitMapPoint.Y >= Object.Point1.Y * 0.75 + Object.Point2.Y * 0.25 && BitMapPoint.Y <= Object.Point1.Y * 0.25 + Object.Point2.Y * 0.75)
                    {
                        if (System.Math.Abs(Object.Point1.X - BitMapPoint.X) < d)
                        { return 1; }
                        else if (System.Math.Abs(Object.Point2.X - BitMapPoint.X) < d)
                        { return 2; }
                    }
                    if (BitMapPoint.X >= Object.Point1.X * 0.75 + Object.Point2.X * 0.25 && BitMapPoint.X <= Object.Point1.X * 0.25 + Object.Point2.X * 0.75)
                    {
                        if (System.Math.Abs(Object.Point1.Y - BitMapPoint.Y) < d)
                        { return 3; }
                        else if (System.Math.Abs(Object.Point2.Y - BitMapPoint.Y) < d)
                        { return 4; }
                    }
                    break;

                case OBJECT_TYPE.FREEFIGURE:
                    for (int i = 0; i < Object.PointList.Count; i++)
                    {
                        if (System.Math.Abs(Object.PointList[i].X - BitMapPoint.X) < d && System.Math.Abs(Object.PointList[i].Y - BitMapPoint.Y) < d)
                        {
                            return i + 100;
                        }
                    }
                    break;
            }

            return 0;
        }
        /// <summary>
        /// Moves the center so that bitmap point BitMapPoint appears under screen point Src.
        /// Example: scale 1, control 800x600, center (500,500), Src (400,300) maps to (500,500);
        /// with BitMapPoint (520,510) the center becomes (520,510).
        /// </summary>
        public virtual void SetBitMapPoint(PointF BitMapPoint, Point Src)
        {
            PointF PointP1 = SrcToBitMap(Src);
            BitMapCenter.X -= PointP1.X - BitMapPoint.X;
            BitMapCenter.Y -= PointP1.Y - BitMapPoint.Y;
        }
        /// <summary>
        /// Bitmap to screen: offset from the center, times the scale, plus half the control size.
        /// The result is truncated to whole pixels.
        /// </summary>
        public Point BitMapToSrc(PointF BitMap)
        {
            return new Point((int)((BitMap.X - BitMapCenter.X) * ViewScale + Size.Width / 2f), (int)((BitMap.Y - BitMapCenter.Y) * ViewScale + Size.Height / 2f));
        }
        /// <summary>
        /// Inverse of BitMapToSrc; with a scale of 0 the division gives infinite coordinates.
        /// </summary>
        public PointF SrcToBitMap(Point Src)
        {
            return new PointF(BitMapCenter.X + (Src.X - Size.Width / 2f) / ViewScale, BitMapCenter.Y + (Src.Y - Size.Height / 2f) / ViewScale);
        }
        public RectangleF SrcToBitMap(RectangleF Src)
        {
            return new RectangleF(BitMapCenter.X + (Src.X - Size.Width / 2f) / ViewScale, BitMapCenter.Y + (Src.Y - Size.Height / 2f) / ViewScale, Src.Width / ViewScale, Src.Height / ViewScale);
        }
        /// <summary>
        /// Bitmap coordinate at the control's top-left corner. Example: center (800,450), scale 2,
        /// control 800x600 gives (600, 300).
        /// </summary>
        public PointF GetBitMapStart()
        {
            return new PointF(BitMapCenter.X - Size.Width / 2f / ViewScale, BitMapCenter.Y - Size.Height / 2f / ViewScale);
        }
        public float GetScale()
        {
            return ViewScale;
        }

        /// <summary>
        /// The container owns the timer, so disposing it stops and frees the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the timer inside the container and connects its Tick handler; the interval is
        /// set later by PicturePaint.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            T_MapChangeMessage = new System.Windows.Forms.Timer(components);
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            T_MapChangeMessage.Tick += new EventHandler(T_MapChangeMessage_Tick);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
