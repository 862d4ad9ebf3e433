/*
 * Builds a rotated copy of a picture by inverse mapping. The output is sized to the bounding box
 * of the rotated picture. Each output pixel takes the source pixel whose rotated position covers
 * its centre, or the background color when that point falls outside the source. The background
 * color is turned from 0x00RRGGBB into full-alpha DIB order, with red and blue swapped.
 */
using System;
using System.Drawing;
using DllPicture;

namespace DllRotation {
  /// <summary>
  /// 画像を任意の角度で回転させたDIBデータのクラスです。
  /// </summary>
  public class CRotateDIB : CDIBData {

    /// <summary>
    /// [比較用]拡大率の最大値を100%基準にした値
    /// </summary>
    public static int ViewSizeMax = 0;

    /// <summary>
    /// 比較用に常時表示するかどうか
    /// </summary>
    public static bool UseOriginalPicture = false;

    /// <summary>
    /// 背景色(0x00RRGGBB)
    /// </summary>
    public static int BackColor = Color.White.ToArgb() & 0x00FFFFFF;

    /// <summary>
    /// 元画像を中心で時計回りに回転させ、回転後の画像全体が入る大きさで作り直す。
    /// はみ出した角は背景色で塗る。
    /// </summary>
    /// <param name="Src">元画像</param>
    /// <param name="Angle">回転角度(度)</param>
    public void SetRotateDIB(CRotateDIB Src, float Angle) {
      double Rad = Angle * Math.PI / 180;
      double Cos = Math.Cos(Rad);
      double Sin = Math.Sin(Rad);
      int SrcWidth = Src.DIBWidth;
      int SrcHeight = Src.DIBHeight;

      //回転後の大きさ(誤差で1ドット増えないように丸める)
      int Width = (int)Math.Ceiling(SrcWidth * Math.Abs(Cos) + SrcHeight * Math.Abs(Sin) - 0.001);
      // Example: at 90° a 100×50 source has Cos≈6e-17, so the width is ceil(50.000…−0.001) = 50;
      // without the 0.001, floating error would add a column.
      int Height = (int)Math.Ceiling(SrcWidth * Math.Abs(Sin) + SrcHeight * Math.Abs(Cos) - 0.001);
      DIBSetup(Width, Height);
      SetInitHeader(Width, Height);

      //背景色をDIBの並び(R,G,B,A)にする
      uint Back = 0xFF000000 | (uint)((BackColor >> 16) & 0xFF) | (uint)(BackColor & 0xFF00) | (uint)((BackColor & 0xFF) << 16);

      //回転後の各点から元画像の点を求める
      for (int y = 0; y < Height; y++) {
        // Pixel centres are measured from the middle of the image; with Height 100, row y=0 gives
        // v = −49.5.
        double v = y + 0.5 - Height / 2.0;
        for (int x = 0; x < Width; x++) {
          double u = x + 0.5 - Width / 2.0;
          // At 90°, SrcX = floor(v + SrcWidth/2) and SrcY = floor(−u + SrcHeight/2), so output
          // (0,0) reads source (0,49); Floor picks one pixel, with no interpolation.
          int SrcX = (int)Math.Floor(u * Cos + v * Sin + SrcWidth / 2.0);
          int SrcY = (int)Math.Floor(-u * Sin + v * Cos + SrcHeight / 2.0);
          if ((SrcX >= 0) && (SrcY >= 0) && (SrcX < SrcWidth) && (SrcY < SrcHeight)) {
            DIB[x, y] = Src.DIB[SrcX, SrcY];
          }
          else {
            DIB[x, y] = Back;
          }
        }
      }
    }
  }
}
