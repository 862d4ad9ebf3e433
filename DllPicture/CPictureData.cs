/*
 * One picture placed on a canvas. It holds the orientation-corrected source bitmap and its
 * placement as a centre, an unrotated display size and a clockwise angle, plus a selection frame
 * and a trimming shape in canvas coordinates. Geometry calls such as MoveAct, ZoomAction, IncAngle
 * and FullSize change only those values and refresh the frame through UpdateFrame. SetDIB renders
 * the scaled, rotated and clipped image into a private pixel array, and SetView stamps that array
 * into the canvas grid and picture-ID map of a CViewData. A move after SetDIB is honoured by
 * shifting, but size, angle or trimming changes show only after SetDIB runs again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DllPicture
{
    /// <summary>
    /// 壁紙に貼り付けた1枚の画像です。
    /// 位置(中心)・大きさ・回転角度とトリミング図形を持ち、キャンバスに描き込みます。
    /// </summary>
    public class CPictureData
    {
        public string FileName;
        public int PictureID;
        /// <summary>
        /// Frame drawn around the selected picture; UpdateFrame keeps its corners equal to the
        /// rotated bounding box.
        /// </summary>
        public CPictureObject SelectPicture = new CPictureObject() { Type = OBJECT_TYPE.RECTANGLE };   // 選択枠
        public CPictureObject TrimmingLine = new CPictureObject();       // トリミング図形

        private Bitmap SourceImage;     // 向きを直した元画像
        internal PointF Center;         // キャンバス上の中心
        internal SizeF PictureSize;     // 回転前の表示サイズ
        internal float Angle;           // 回転角度(度、時計回り)

        /// <summary>
        /// Row-major with DIBSize.Width values per row, packed with red in the low byte and alpha
        /// in the top byte, matching CDIBData.
        /// </summary>
        private uint[] DIBPixels;       // 拡大・回転・トリミングした画像(RGBA)
        private Size DIBSize;
        private Point DIBStart;         // 作成時のキャンバス上の左上
        /// <summary>
        /// SetView compares Center with this value to place the pixels after a move without
        /// rebuilding them.
        /// </summary>
        private PointF DIBCenter;       // 作成時の中心

        /// <summary>
        /// The public constructor also renders the pixels. The internal one leaves DIBPixels null,
        /// so SetDIB must run before SetView.
        /// </summary>
        public CPictureData(string _FileName, int _PictureID, CViewData ViewData)
            : this(_FileName, _PictureID, ViewData.GetSize())
        {
            SetDIB();
        }

        internal CPictureData(string _FileName, int _PictureID, Size ViewSize)
        {
            FileName = _FileName;
            PictureID = _PictureID;
            // Throws ArgumentException when the file cannot be loaded, so no half-built object is
            // returned.
            Image Image = CImage.GetRotateImage(FileName);
            if (Image == null)
            {
                throw new ArgumentException("画像ファイルを開けません。", FileName);
            }
            // A copy is kept and the loaded image is disposed, so this object owns its own bitmap.
            SourceImage = new Bitmap(Image);
            Image.Dispose();

            // キャンバスに収まる大きさで中央に置く
            float Ratio = Math.Min(1f, Math.Min((float)ViewSize.Width / SourceImage.Width, (float)ViewSize.Height / SourceImage.Height));
            PictureSize = new SizeF(SourceImage.Width * Ratio, SourceImage.Height * Ratio);
            Center = new PointF(ViewSize.Width / 2f, ViewSize.Height / 2f);
            SelectPicture.LabelLineColor = CMultiPicture.SelectPictureColor;
            UpdateFrame();
        }

        // 回転した画像を囲む枠の半分の大きさ
        private SizeF GetHalfFrame()
        {
            // Computes half of the axis-aligned box around the rotated rectangle. Example: 200 x
            // 100 at 90 degrees gives half sizes 50 and 100; at 45 degrees both are about 106.
            double Rad = Angle * Math.PI / 180.0;
            double Cos = Math.Abs(Math.Cos(Rad)), Sin = Math.Abs(Math.Sin(Rad));
            return new SizeF((float)((PictureSize.Width * Cos + PictureSize.Height * Sin) / 2),
                             (float)((PictureSize.Width * Sin + PictureSize.Height * Cos) / 2));
        }

        public PointF GetStartPoint()
        {
            SizeF Half = GetHalfFrame();
            return new PointF(Center.X - Half.Width, Center.Y - Half.Height);
        }

        public PointF GetEndPoint()
        {
            SizeF Half = GetHalfFrame();
            return new PointF(Center.X + Half.Width, Center.Y + Half.Height);
        }

        /// <summary>
        /// Returns the full bounding-box width and height as a PointF rather than a SizeF.
        /// </summary>
        public PointF GetSize()
        {
            SizeF Half = GetHalfFrame();
            return new PointF(Half.Width * 2, Half.Height * 2);
        }

        public PointF GetCenter()
        {
            return Center;
        }

        public float GetAngle()
        {
            return Angle;
        }

        // 選択枠を画像の枠に合わせる
        internal void UpdateFrame()
        {
            SelectPicture.Point1 = GetStartPoint();
            SelectPicture.Point2 = GetEndPoint();
        }

        // 移動(トリミング図形も一緒に動かす)
        public void MoveAct(SizeF MoveSize)
        {
            // Trimming points move with the centre so the clip stays on the same part of the
            // picture; DIBPixels are not rebuilt.
            Center += MoveSize;
            TrimmingLine.Point1 += MoveSize;
            TrimmingLine.Point2 += MoveSize;
            for (int i = 0; i < TrimmingLine.PointList.Count; i++)
            {
                TrimmingLine.PointList[i] += MoveSize;
            }
            UpdateFrame();
        }

        // 中心を変えずに1段階大きく(+1)、小さく(-1)する
        public void SizeInc(int Inc)
        {
            // Each step scales by 1.05, so a width of 200 becomes 210 and then back to 200; any
            // Inc of 0 or less shrinks.
            ZoomAction(Inc > 0 ? 1.05f : 1f / 1.05f);
        }

        // 中心を変えずに倍率を掛ける
        public void ZoomAction(float Ratio)
        {
            // The change is refused when either side would fall below one unit, leaving the size
            // unchanged.
            if (PictureSize.Width * Ratio >= 1 && PictureSize.Height * Ratio >= 1)
            {
                PictureSize = new SizeF(PictureSize.Width * Ratio, PictureSize.Height * Ratio);
                UpdateFrame();
            }
        }

        // 回転した画像が壁紙いっぱいに収まる大きさで中央に置く
        public void FullSize(Size ViewSize)
        {
            // Uses the rotated bounding box so the rotated image fits: a 500 x 250 box on a 1000 x
            // 800 canvas gets ratio min(2, 3.2) = 2. The box then moves to the canvas centre,
            // taking the trimming shape with it.
            PointF Size = GetSize();
            ZoomAction(Math.Min(ViewSize.Width / Size.X, ViewSize.Height / Size.Y));
            MoveAct(new SizeF(ViewSize.Width / 2f - Center.X, ViewSize.Height / 2f - Center.Y));
        }

        public void IncAngle(float Inc)
        {
            // Keeps the angle in [0, 360): 355 + 10 gives 5, and 5 - 10 gives -5 % 360 = -5, plus
            // 360 is 355.
            Angle = ((Angle + Inc) % 360 + 360) % 360;
            UpdateFrame();
        }

        // サイズ制限：動かしているトリミングの辺を画像の枠内に収める
        public PointF LimitByTrimmingLine(int Mode, PointF Point)
        {
            // Clamps only the coordinate the mode selects, X for modes 1 and 2 and Y for modes 3
            // and 4, to the bounding box; any other mode returns the point unchanged.
            PointF Start = GetStartPoint(), End = GetEndPoint();
            if (Mode == 1 || Mode == 2)
            {
                Point.X = Math.Max(Start.X, Math.Min(End.X, Point.X));
            }
            else if (Mode == 3 || Mode == 4)
            {
                Point.Y = Math.Max(Start.Y, Math.Min(End.Y, Point.Y));
            }
            return Point;
        }

        // サイズ制限：点を画像の枠内に収める
        public PointF LimitByPicture(PointF Point)
        {
            // Clamps both coordinates into the rotated bounding box, not into the rotated
            // rectangle itself.
            PointF Start = GetStartPoint(), End = GetEndPoint();
            return new PointF(Math.Max(Start.X, Math.Min(End.X, Point.X)), Math.Max(Start.Y, Math.Min(End.Y, Point.Y)));
        }

        // トリミング図形の範囲(キャンバス座標)。トリミングなしは null
        internal GraphicsPath GetTrimmingPath()
        {
            // Corners are normalised so the shape has non-negative width and height whichever way
            // Point1 and Point2 were set.
            PointF P1 = new PointF(Math.Min(TrimmingLine.Point1.X, TrimmingLine.Point2.X), Math.Min(TrimmingLine.Point1.Y, TrimmingLine.Point2.Y));
            PointF P2 = new PointF(Math.Max(TrimmingLine.Point1.X, TrimmingLine.Point2.X), Math.Max(TrimmingLine.Point1.Y, TrimmingLine.Point2.Y));
            GraphicsPath Path = new GraphicsPath(FillMode.Alternate);
            switch (TrimmingLine.Type)
            {
                case OBJECT_TYPE.ELLIPSE:
                    Path.AddEllipse(P1.X, P1.Y, P2.X - P1.X, P2.Y - P1.Y);
                    break;
                case OBJECT_TYPE.RECTANGLE:
                    Path.AddRectangle(new RectangleF(P1.X, P1.Y, P2.X - P1.X, P2.Y - P1.Y));
                    break;
                case OBJECT_TYPE.DIAMOND:
                    Path.AddPolygon(CPictureObject.GetDiamondPoints(P1, P2));
                    break;
                case OBJECT_TYPE.OCTAGON:
                    Path.AddPolygon(CPictureObject.GetOctagonPoints(P1, P2));
                    break;
                case OBJECT_TYPE.FREEFIGURE:
                    // The free figure ignores the corner points and draws a closed curve through
                    // PointList with the shape's tension.
                    Path.AddClosedCurve(TrimmingLine.PointList.ToArray(), TrimmingLine.Tension);
                    break;
                default:
                    // Types without a case mean no trimming; SetDIB receives null and draws the
                    // whole picture unclipped.
                    Path.Dispose();
                    return null;
            }
            return Path;
        }

        // 拡大・回転・トリミングした画像を作り直す
        public void SetDIB()
        {
            // The pixel box is the bounding box widened to whole pixels and at least 1 x 1: a
            // start of 10.4 and an end of 20.2 give origin 10 and width 11.
            PointF Start = GetStartPoint(), End = GetEndPoint();
            DIBStart = new Point((int)Math.Floor(Start.X), (int)Math.Floor(Start.Y));
            DIBSize = new Size(Math.Max(1, (int)Math.Ceiling(End.X) - DIBStart.X), Math.Max(1, (int)Math.Ceiling(End.Y) - DIBStart.Y));
            DIBCenter = Center;

            // 元画像の左上・右上・左下の移動先
            double Rad = Angle * Math.PI / 180.0;
            float Cos = (float)Math.Cos(Rad), Sin = (float)Math.Sin(Rad);
            float HalfW = PictureSize.Width / 2f, HalfH = PictureSize.Height / 2f;
            float CX = Center.X - DIBStart.X, CY = Center.Y - DIBStart.Y;
            // These are the destinations of the source's upper-left, upper-right and lower-left
            // corners, rotated by Angle about the centre and shifted into the box. GDI+ derives
            // the fourth corner and maps the image onto that parallelogram.
            PointF[] Dest = {
                new PointF(CX - HalfW * Cos + HalfH * Sin, CY - HalfW * Sin - HalfH * Cos),
                new PointF(CX + HalfW * Cos + HalfH * Sin, CY + HalfW * Sin - HalfH * Cos),
                new PointF(CX - HalfW * Cos - HalfH * Sin, CY - HalfW * Sin + HalfH * Cos) };

            // A new 32-bit ARGB bitmap starts fully transparent, so pixels outside the rotated
            // image or the clip keep alpha 0 and SetView skips them.
            using (Bitmap Bitmap = new Bitmap(DIBSize.Width, DIBSize.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(Bitmap))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    using (GraphicsPath Path = GetTrimmingPath())
                    {
                        if (Path != null)
                        {
                            // The trimming path is in canvas coordinates, so it is shifted by the
                            // box origin to match the bitmap.
                            Path.Transform(new Matrix(1, 0, 0, 1, -DIBStart.X, -DIBStart.Y));
                            g.SetClip(Path);
                        }
                        g.DrawImage(SourceImage, Dest);
                    }
                }
                BitmapData Data = Bitmap.LockBits(new Rectangle(Point.Empty, DIBSize), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] Argb = new int[DIBSize.Width * DIBSize.Height];
                for (int y = 0; y < DIBSize.Height; y++)
                {
                    // Rows are copied one at a time using Stride, so any row padding in the locked
                    // data is skipped.
                    Marshal.Copy(Data.Scan0 + y * Data.Stride, Argb, y * DIBSize.Width, DIBSize.Width);
                }
                Bitmap.UnlockBits(Data);

                // ARGB を DIB の並び(R,G,B,A)に直す
                DIBPixels = new uint[Argb.Length];
                for (int i = 0; i < Argb.Length; i++)
                {
                    uint p = (uint)Argb[i];
                    // Swaps red and blue: 0xFF102030 becomes 0xFF302010, putting red in the low
                    // byte as CDIBData expects.
                    DIBPixels[i] = (p & 0xFF00FF00) | ((p >> 16) & 0xFF) | ((p & 0xFF) << 16);
                }
            }
        }

        // キャンバスと画像IDに描き込む
        public void SetView(CViewData ViewData)
        {
            uint[,] DIB = ViewData.GetDIB();
            int[,] ViewPictureID = ViewData.ViewPictureID;
            int ViewWidth = DIB.GetLength(0), ViewHeight = DIB.GetLength(1);
            // Placement follows the centre's move since SetDIB, rounded to whole pixels: a move of
            // 3.6 to the right shifts the block 4 pixels.
            int X0 = DIBStart.X + (int)Math.Round(Center.X - DIBCenter.X);
            int Y0 = DIBStart.Y + (int)Math.Round(Center.Y - DIBCenter.Y);
            // The loop bounds clip the block to the canvas on every side, so parts off the canvas
            // are skipped rather than indexed.
            for (int y = Math.Max(0, -Y0); y < DIBSize.Height && Y0 + y < ViewHeight; y++)
            {
                int Line = y * DIBSize.Width;
                for (int x = Math.Max(0, -X0); x < DIBSize.Width && X0 + x < ViewWidth; x++)
                {
                    uint p = DIBPixels[Line + x];
                    uint a = p >> 24;
                    // Fully transparent pixels leave both the canvas and the ID map untouched.
                    if (a == 0)
                    {
                        continue;
                    }
                    if (a < 255)
                    {
                        // 縁は背景と混ぜる
                        uint b = DIB[X0 + x, Y0 + y];
                        // Partly transparent edge pixels are blended per channel and written
                        // opaque: red 200 at alpha 128 over black gives 200 * 128 / 255 = 100.
                        uint r = ((p & 0xFF) * a + (b & 0xFF) * (255 - a)) / 255;
                        uint g = ((p >> 8 & 0xFF) * a + (b >> 8 & 0xFF) * (255 - a)) / 255;
                        uint bl = ((p >> 16 & 0xFF) * a + (b >> 16 & 0xFF) * (255 - a)) / 255;
                        p = 0xFF000000 | (bl << 16) | (g << 8) | r;
                    }
                    DIB[X0 + x, Y0 + y] = p;
                    // Only pixels at least half opaque claim the picture ID, so faint edges keep
                    // the ID beneath them.
                    if (a >= 128)
                    {
                        ViewPictureID[X0 + x, Y0 + y] = PictureID;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one more than the largest ID in the list, so an empty list gives 1 and IDs 3 and
        /// 7 give 8; gaps are not reused.
        /// </summary>
        public static int GetNextPictureID(List<CPictureData> PictureList)
        {
            int ID = 0;
            foreach (CPictureData Picture in PictureList)
            {
                ID = Math.Max(ID, Picture.PictureID);
            }
            return ID + 1;
        }
    }
}
