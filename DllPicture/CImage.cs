/*
 * Loads image files from disk and turns them upright using the rotation code that CFileCheckData
 * reports for the same file. Codes 3, 6 and 8 mean turns of 180, 90 and 270 degrees clockwise, and
 * any other code leaves the image as it is. GetImage only decodes, GetRotateImage decodes and
 * turns, and GetImageStream also re-encodes the turned image as a 32-bit BMP in memory.
 * RotateReturn applies the opposite turn of Rotate.
 */
using System;
using System.Drawing;
using DllExifData;


namespace DllPicture
{
    public class CImage
    {
        //========================================================================
        public static Image GetImage(string FileName)
        {
            // Stays null when the file cannot be opened or decoded, because the empty catch
            // swallows the error, so callers must check for null.
            Image Image = null;
            try
            {
                using (System.IO.FileStream fsImage =
                    new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    //画像はストリームを使い続けるので、閉じないメモリ上のコピーから読む
                    System.IO.MemoryStream msImage = new System.IO.MemoryStream();
                    fsImage.CopyTo(msImage);
                    // After CopyTo the position is at the end, so it must be reset or FromStream
                    // would find no data.
                    msImage.Position = 0;
                    Image = Image.FromStream(msImage);
                }
            }
            catch
            {
                //ここにcatchが必要
            }

            return Image;
        }

        //画像で使う時
        public static Image GetRotateImage(string FileName)
        {
            Image Image = GetImage(FileName);  //回転前の画像オブジェクト
            if (Image != null)
            {
                CFileCheckData fileCheckData = new CFileCheckData(FileName);
                // Turns the image in place, so for code 6 a 400x300 image comes back as 300x400.
                Rotate(Image, fileCheckData.Rotate);
            }
            return Image;
        }

        //バイトバックで使う時
        public static System.IO.MemoryStream GetImageStream(string FileName)
        {
            try
            {
                using (System.IO.FileStream fsImage =
                    new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The 32-bit copy below is made while fsImage is still open, before the using
                    // block closes the stream this Image reads from.
                    Image Image = Image.FromStream(fsImage);
                    if (Image != null)
                    {
                        CFileCheckData fileCheckData = new CFileCheckData(FileName);
                        Rotate(Image, fileCheckData.Rotate);

                        //回転後の画像のバイトストリームを返す
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        //パレット形式(GIFなど)もCDIBDataが読める32bitにする
                        using (Bitmap Bitmap32 = new Bitmap(Image))
                        {
                            // Save leaves the position of ms at the end of the data, so a reader
                            // must rewind it first.
                            Bitmap32.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                        }
                        Image.Dispose();
                        return ms;
                    }
                }
            }
            catch(Exception Exp)
            {
                // Unlike GetImage, failures here are shown to the user in a message box before
                // null is returned.
                System.Windows.Forms.MessageBox.Show(Exp.Message);
            }
            return null;
        }

        //===============================================================================
        public static void Rotate(Image Image, uint Rotate)
        {
            // A null image is ignored, and a code other than 3, 6 or 8 falls through the switch
            // with no change.
            if (Image != null)
            {
                switch (Rotate)
                {
                    case 3:
                        Image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                        break;
                    case 6:
                        Image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        break;
                    case 8:
                        Image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                        break;
                }
            }
        }

        /// <summary>
        /// Undoes Rotate: code 6 turns 270 degrees to cancel 90, code 8 turns 90 to cancel 270, and
        /// 180 for code 3 is its own reverse. Image must not be null.
        /// </summary>
        public static void RotateReturn(Image Image, uint Rotate)
        {
            switch (Rotate)
            {
                case 3:
                    Image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                    break;
                case 6:
                    Image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                    break;
                case 8:
                    Image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                    break;
            }
        }
    }
}
