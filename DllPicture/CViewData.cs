/*
 * Acts as the wallpaper drawing surface and tracks, for each pixel, which picture owns it.
 * ClearData resets both, and GetDIB hands pictures the pixel array to draw into.
 */
using System;
using System.Drawing;

namespace DllPicture
{
    /// <summary>
    /// 壁紙のキャンバスです。
    /// 画素ごとに、そこに表示されている画像の PictureID(無ければ 0)を ViewPictureID に持ちます。
    /// </summary>
    public class CViewData : CDIBData
    {
        public int[,] ViewPictureID;    // 画素ごとの表示画像ID

        public CViewData(Size ViewSize)
        {
            DIBSetup(ViewSize.Width, ViewSize.Height);
            SetInitHeader(ViewSize.Width, ViewSize.Height);
            // Indexed [x, y], with the width first.
            ViewPictureID = new int[ViewSize.Width, ViewSize.Height];
        }

        // 背景色で塗りつぶし、画像IDを消す
        public void ClearData(uint BackColor)
        {
            // OR-ing in 0xFF000000 forces the top byte of the fill value to 0xFF, whatever
            // BackColor holds.
            ClearDIBData(BackColor | 0xFF000000);
            Array.Clear(ViewPictureID, 0, ViewPictureID.Length);
        }

        // 画像から書き込むための画素データ
        internal uint[,] GetDIB()
        {
            return DIB;
        }
    }
}
