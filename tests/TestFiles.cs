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

    // A red picture whose top-left quarter-width, half-height block is blue.
    public static Bitmap Picture(int width = 40, int height = 20)
    {
        var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        using (var g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.Red);
            g.FillRectangle(Brushes.Blue, 0, 0, width / 4, height / 2);
        }
        return bmp;
    }

    public static string Save(string dir, string name, ImageFormat format, int width = 40, int height = 20)
    {
        string file = Path.Combine(dir, name);
        using (var bmp = Picture(width, height)) bmp.Save(file, format);
        return file;
    }

    // A JPEG of Picture(width, height) whose EXIF orientation tag (0x0112) is 6, stored in
    // Intel (II) or Motorola (MM) byte order.
    public static string ExifJpeg(string dir, bool bigEndian = false, int width = 40, int height = 20)
    {
        var ms = new MemoryStream();
        using (var bmp = Picture(width, height)) bmp.Save(ms, ImageFormat.Jpeg);
        byte[] jpeg = ms.ToArray();
        byte[] tiff = bigEndian
            ? new byte[] { 0x4D, 0x4D, 0, 0x2A, 0, 0, 0, 8, 0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, 6, 0, 0, 0, 0, 0, 0 }
            : new byte[] { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
        var app1 = new List<byte> { 0x45, 0x78, 0x69, 0x66, 0, 0 };
        app1.AddRange(tiff);
        int len = app1.Count + 2;
        string file = Path.Combine(dir, bigEndian ? "exif-mm.jpg" : "exif-ii.jpg");
        using (var fs = File.Create(file))
        {
            fs.Write(jpeg, 0, 2);
            fs.Write(new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len }, 0, 4);
            fs.Write(app1.ToArray(), 0, app1.Count);
            fs.Write(jpeg, 2, jpeg.Length - 2);
        }
        return file;
    }

    // Runs the action while a timer answers each modal box it opens (by default it closes the
    // box with OK), and returns the titles of the boxes answered.
    public static List<string> AnswerDialogs(Action action, Action<Form> answer = null)
    {
        var seen = new List<string>();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                seen.Add(f.Text);
                if (answer != null) answer(f);
                else { f.DialogResult = DialogResult.OK; f.Close(); }
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    // An answer for AnswerDialogs: the n-th of Mono's file dialogs gets the n-th file (and the entry
    // of its type list, when the list has it); every other box gets the result.
    // The tests' pictures have lower-case extensions, which the programs' upper-case filters do
    // not list: Mono's file dialog can hang when it closes while making thumbnails of what it lists.
    public static Action<Form> Pick(DialogResult result, int type, params string[] files)
    {
        int n = 0;
        return f =>
        {
            var boxes = f.Controls.OfType<ComboBox>().ToList();
            if (boxes.Count < 2) { f.DialogResult = result; f.Close(); return; }
            if (type >= 0 && type < boxes[0].Items.Count) boxes[0].SelectedIndex = type;
            boxes[1].Text = files[n++];
            f.Controls.OfType<Button>().ElementAt(1).PerformClick();
        };
    }

    public static Action<Form> Pick(string file) => Pick(DialogResult.OK, -1, file);
}
