/*
 * Holds one shape or text label drawn over a picture as plain public fields, which CSave writes to
 * XML and reads back. Two static helpers turn the Point1–Point2 bounding box into corner points
 * for diamond and octagon outlines.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllPicture
{
    /// <summary>
    /// 画像の上に描く図形とテキストラベルです。
    /// </summary>
    public class CPictureObject
    {
        public OBJECT_TYPE Type = OBJECT_TYPE.NULL;
        public string Name;                 // ラベルの文字
        public PointF Point1;               // 左上(ラベルは表示位置)
        public PointF Point2;               // 右下
        public List<PointF> PointList = new List<PointF>();  // フリーフィギュアの点
        public float Size = 2;              // ペンの幅
        public float Tension = 0.5f;        // フリーフィギュアの曲線の張り
        public int StartDegree;             // フリーフィギュアの開始角度

        public string LabelFontName;
        public int LabelSize;
        public int LabelLineColor;          // 文字色・線の色(Win32)
        public int LabelBkColor;            // 縁取りの色(Win32)
        public bool LabelBordering;
        public bool LabelVertical;
        public RectangleF LabelRectangle;   // 表示されたラベルの範囲(ビットマップ座標)

        // マウスホイールでラベルの大きさを変える
        public void TextZoom(int Delta)
        {
            // Only the sign of Delta counts: a positive value grows the label by one, and zero or
            // a negative value shrinks it by one. The floor of 1 keeps the size from reaching
            // zero.
            LabelSize += Delta > 0 ? 1 : -1;
            if (LabelSize < 1)
            {
                LabelSize = 1;
            }
        }

        public static PointF[] GetDiamondPoints(PointF P1, PointF P2)
        {
            // Corners are the midpoints of the box sides, clockwise from the top: P1 (0,0) and P2
            // (10,6) give (5,0), (10,3), (5,6), (0,3).
            float CenterX = (P1.X + P2.X) / 2;
            float CenterY = (P1.Y + P2.Y) / 2;
            return new PointF[] {
                new PointF(CenterX, P1.Y), new PointF(P2.X, CenterY),
                new PointF(CenterX, P2.Y), new PointF(P1.X, CenterY) };
        }

        // 各辺の 1/4 で角を切った八角形
        public static PointF[] GetOctagonPoints(PointF P1, PointF P2)
        {
            // X1/X2 and Y1/Y2 sit a quarter and three quarters of the way from P1 to P2. For P1
            // (0,0) and P2 (8,4) this gives X1 2, X2 6, Y1 1, Y2 3, so the corners run clockwise
            // from (2,0) to (0,1).
            float X1 = P1.X * 0.75f + P2.X * 0.25f, X2 = P1.X * 0.25f + P2.X * 0.75f;
            float Y1 = P1.Y * 0.75f + P2.Y * 0.25f, Y2 = P1.Y * 0.25f + P2.Y * 0.75f;
            return new PointF[] {
                new PointF(X1, P1.Y), new PointF(X2, P1.Y), new PointF(P2.X, Y1), new PointF(P2.X, Y2),
                new PointF(X2, P2.Y), new PointF(X1, P2.Y), new PointF(P1.X, Y2), new PointF(P1.X, Y1) };
        }
    }
}
