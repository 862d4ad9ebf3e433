/*
 * xUnit tests that check the picture library against GDI+. CDIBData and CDIBDataBase must read
 * bitmap files, including one with a longer info header, and return the same pixels. CImage,
 * CPictureBoxEx and CPictureViewer must apply EXIF orientation. AssertSamePixels compares size and
 * then ARGB values one pixel at a time.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DllPicture;
using Xunit;

public class DllPictureTests
{
    static void AssertSamePixels(Bitmap expected, Image actual)
    {
        var bmp = new Bitmap(actual);
        Assert.Equal(expected.Size, bmp.Size);
        for (int y = 0; y < bmp.Height; y++)
            for (int x = 0; x < bmp.Width; x++)
                Assert.Equal(expected.GetPixel(x, y).ToArgb(), bmp.GetPixel(x, y).ToArgb());
    }

    [Theory]
    [InlineData(PixelFormat.Format24bppRgb, 40)]
    [InlineData(PixelFormat.Format32bppRgb, 40)]
    [InlineData(PixelFormat.Format32bppRgb, 108)]   // a longer info header with colour masks, as picture editors write
    public void DIBDataReadsAndWritesBitmaps(PixelFormat format, int infoSize)
    {
        using (var picture = TestFiles.Picture())
        using (var source = picture.Clone(new Rectangle(0, 0, 39, 20), format))
        {
            var ms = new MemoryStream();
            source.Save(ms, ImageFormat.Bmp);
            if (infoSize > 40)
            {
                // the pixels move behind the longer header, which names them bit fields with BGR masks
                byte[] saved = ms.ToArray(), b = new byte[saved.Length + infoSize - 40];
                // The 14-byte file header and the 40-byte info header are kept, and the pixels are
                // copied to start at 14 + infoSize.
                Array.Copy(saved, b, 54);
                Array.Copy(saved, 54, b, 14 + infoSize, saved.Length - 54);
                // With infoSize 108: byte 10 (pixel offset) becomes 122, byte 14 (header size)
                // becomes 108, byte 30 (compression) becomes 3, and the three masks fill bytes 54
                // to 65, right after the 40-byte header.
                foreach (var (at, value) in new[] { (10, 14 + infoSize), (14, infoSize), (30, 3), (54, 0xFF0000), (58, 0xFF00), (62, 0xFF) })
                    BitConverter.GetBytes(value).CopyTo(b, at);
                ms = new MemoryStream();
                ms.Write(b, 0, b.Length);
            }

            var dib = new CDIBData();
            dib.SetDIBData(ms);
            // With width 39, each 24-bit row is 117 bytes and is padded to 120, so the readers
            // must honour row padding.
            Assert.Equal(new Size(39, 20), dib.GetSize());
            // Pixel (2,2) must read as blue, which catches a red/blue channel swap.
            Assert.Equal(Color.Blue.ToArgb(), dib.GetColor(new PointF(2, 2)).ToArgb());
            AssertSamePixels(source, Image.FromStream(dib.GetBitMapDataAll()));

            // The same stream is also given to CDIBDataBase, which must return the source pixels
            // exactly as well.
            var old = new CDIBDataBase();
            old.SetDIBData(ms);
            AssertSamePixels(source, Image.FromStream(old.GetBitMapDataAll()));
        }
    }

    [Fact]
    public void ExifOrientationTurnsThePicture()
    {
        // The EXIF file must come out as a 20×40 picture through every reader, and a path that
        // does not exist must make SetImage return false.
        string file = TestFiles.ExifJpeg(TestFiles.Dir());
        Assert.Equal(new Size(20, 40), CImage.GetRotateImage(file).Size);
        Assert.Equal(new Size(20, 40), Image.FromStream(CImage.GetImageStream(file)).Size);

        var box = new CPictureBoxEx();
        Assert.True(box.SetImage(file));
        Assert.Equal(new Size(20, 40), box.Image.Size);

        var viewer = new CPictureViewer();
        Assert.True(viewer.SetImage(file, 6));
        Assert.Equal(new Size(20, 40), viewer.Image.Size);
        Assert.False(viewer.SetImage(file + ".none", 6));

        // Orientation 6: the top-left corner of the stored picture shows at the top right.
        var bmp = new Bitmap(CImage.GetRotateImage(file));
        // After turning, the point (15,3) near the top right must be mostly blue and (3,30) in the
        // lower left mostly red.
        Assert.True(bmp.GetPixel(15, 3).B > 200 && bmp.GetPixel(15, 3).R < 60);
        Assert.True(bmp.GetPixel(3, 30).R > 200);
    }
}
