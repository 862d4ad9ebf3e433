using System;
using System.Drawing;
using System.IO;

namespace DllExifData
{
    /// <summary>
    /// 画像ファイルの EXIF データを読み取ります。
    /// </summary>
    public class CFileCheckData
    {
        /// <summary>
        /// EXIF の向き(タグ 0x0112)。無い時は 0
        /// </summary>
        public uint Rotate;

        public CFileCheckData(string FileName)
        {
            try
            {
                // Mono(libgdiplus)は Stream から読んだ画像に EXIF を持たせないのでファイルから読む
                using (Image Image = Image.FromFile(FileName))
                {
                    foreach (int Id in Image.PropertyIdList)
                    {
                        if (Id == 0x0112)
                        {
                            Rotate = BitConverter.ToUInt16(Image.GetPropertyItem(Id).Value, 0);
                            // libgdiplus はビッグエンディアン(MM)の値を並べ替えずに返す
                            if (Rotate > 0xFF) Rotate >>= 8;
                        }
                    }
                }
            }
            catch
            {
                // 画像でない、または読めないファイルは向きなし
            }
        }
    }
}
