using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

// Pictures made by the tests, and a closer for the modal boxes that a job shows.
static class TestFiles
{
    public static string Dir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "picture-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // 40x20 red picture with a blue 10x10 square at the top left.
    public static Bitmap Picture()
    {
        var bmp = new Bitmap(40, 20, PixelFormat.Format24bppRgb);
        using (var g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.Red);
            g.FillRectangle(Brushes.Blue, 0, 0, 10, 10);
        }
        return bmp;
    }

    public static string Save(string dir, string name, ImageFormat format)
    {
        string file = Path.Combine(dir, name);
        using (var bmp = Picture()) bmp.Save(file, format);
        return file;
    }

    // A JPEG whose EXIF orientation tag (0x0112) holds the given value.
    public static string ExifJpeg(string dir, ushort orientation)
    {
        var ms = new MemoryStream();
        using (var bmp = Picture()) bmp.Save(ms, ImageFormat.Jpeg);
        byte[] jpeg = ms.ToArray();
        var tiff = new List<byte> { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0 };
        tiff.AddRange(BitConverter.GetBytes(orientation));
        tiff.AddRange(new byte[6]);
        var app1 = new List<byte> { 0x45, 0x78, 0x69, 0x66, 0, 0 };
        app1.AddRange(tiff);
        int len = app1.Count + 2;
        string file = Path.Combine(dir, "exif" + orientation + ".jpg");
        using (var fs = File.Create(file))
        {
            fs.Write(jpeg, 0, 2);
            fs.Write(new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len }, 0, 4);
            fs.Write(app1.ToArray(), 0, app1.Count);
            fs.Write(jpeg, 2, jpeg.Length - 2);
        }
        return file;
    }

    // Runs the action while a timer closes each modal box it opens (answering with the given
    // result), and returns the titles of the boxes closed.
    public static List<string> AnswerDialogs(Action action, DialogResult answer = DialogResult.OK)
    {
        var seen = new List<string>();
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                seen.Add(f.Text);
                f.DialogResult = answer;
                f.Close();
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }
}
