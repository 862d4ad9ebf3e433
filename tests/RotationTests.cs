using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DllRotation;
using MapRotation;
using Xunit;

public class RotationTests
{
    static readonly string Dir = Path.Combine(Path.GetTempPath(), "RotationTests");

    // 赤一色で左上が青の画像
    static Bitmap Picture(int w, int h)
    {
        var b = new Bitmap(w, h, PixelFormat.Format24bppRgb);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Color.Red);
            g.FillRectangle(Brushes.Blue, 0, 0, w / 4, h / 2);
        }
        return b;
    }

    static CRotateDIB Dib(Bitmap b)
    {
        var ms = new MemoryStream();
        b.Save(ms, ImageFormat.Bmp);
        var d = new CRotateDIB();
        d.SetDIBData(ms);
        return d;
    }

    static Bitmap Shown(CRotation r) => new Bitmap(r.PB_Picture.GetViewImage());

    // JPEG の SOI の後に向き(0x0112)=6 だけの EXIF を入れる
    static string ExifJpeg(string name, bool bigEndian)
    {
        var ms = new MemoryStream();
        Picture(200, 100).Save(ms, ImageFormat.Jpeg);
        byte[] tiff = bigEndian
            ? new byte[] { 0x4D, 0x4D, 0, 0x2A, 0, 0, 0, 8, 0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, 6, 0, 0, 0, 0, 0, 0 }
            : new byte[] { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
        byte[] app1 = new byte[] { 0x45, 0x78, 0x69, 0x66, 0, 0 }.Concat(tiff).ToArray();
        byte[] jpg = ms.ToArray();
        byte[] head = { 0xFF, 0xD8, 0xFF, 0xE1, 0, (byte)(app1.Length + 2) };
        string path = Path.Combine(Dir, name);
        File.WriteAllBytes(path, head.Concat(app1).Concat(jpg.Skip(2)).ToArray());
        return path;
    }

    // act の間に開いたダイアログ(host 以外)に answer で答え、答えた数を返す
    static int Answer(Form host, Action act, Action<Form> answer)
    {
        int n = 0;
        var t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) { answer(f); n++; }
        };
        t.Start();
        act();
        t.Stop();
        return n;
    }

    static void EnterAngle(Form host, CRotation r, string text)
    {
        Answer(host, () => ((Button)r.Controls["B_Angle"]).PerformClick(), f =>
        {
            f.Controls["TB_Angle"].Text = text;
            ((Button)f.Controls["B_OK"]).PerformClick();
        });
    }

    static (Form, CRotation) Host()
    {
        Directory.CreateDirectory(Dir);
        var f = new Form { ClientSize = new Size(703, 534) };
        var r = new CRotation();
        f.Controls.Add(r);
        f.Show();
        return (f, r);
    }

    [Fact]
    public void RotateDibTurnsAboutCentreOntoCanvasHoldingWholePicture()
    {
        CRotateDIB.BackColor = 0x00FF00;
        var d = new CRotateDIB();
        d.SetRotateDIB(Dib(Picture(4, 2)), 90);
        Assert.Equal(new Size(2, 4), d.GetSize());
        using (var b = new Bitmap(d.GetBitMapDataAll()))
        {
            Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(1, 0).ToArgb()); // 左上 → 右上(時計回り)
            Assert.Equal(Color.Red.ToArgb(), b.GetPixel(0, 0).ToArgb());
        }

        d.SetRotateDIB(Dib(Picture(200, 100)), 30);
        Assert.Equal(new Size(224, 187), d.GetSize()); // 200cos30+100sin30, 200sin30+100cos30 の切り上げ
        using (var b = new Bitmap(d.GetBitMapDataAll()))
        {
            Assert.Equal(Color.Lime.ToArgb(), b.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), b.GetPixel(223, 186).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), b.GetPixel(112, 93).ToArgb());
        }
        CRotateDIB.BackColor = 0xFFFFFF;
    }

    [Fact]
    public void OpenFileAppliesExifOrientationOfEitherByteOrderAndReadsPaletteGif()
    {
        var (f, r) = Host();
        try
        {
            foreach (bool mm in new[] { true, false })
            {
                r.OpenFile(ExifJpeg("o6.jpg", mm));
                Assert.Equal(new Size(100, 200), Shown(r).Size);
            }
            string gif = Path.Combine(Dir, "p.gif");
            Picture(200, 100).Save(gif, ImageFormat.Gif);
            r.OpenFile(gif);
            using (var b = Shown(r))
            {
                Assert.Equal(new Size(200, 100), b.Size);
                Color c = b.GetPixel(0, 0); // GIF は減色される
                Assert.True(c.R < 16 && c.B > 240, c.ToString());
            }
        }
        finally { f.Close(); }
    }

    [Fact]
    public void AngleDialogTurnsByEnteredAngleAndTextThatIsNoNumberLeavesItUnturned()
    {
        CRotateDIB.BackColor = 0xFFFF00;
        var (f, r) = Host();
        try
        {
            string bmp = Path.Combine(Dir, "p.bmp");
            Picture(200, 100).Save(bmp, ImageFormat.Bmp);
            r.OpenFile(bmp);
            EnterAngle(f, r, "30");
            using (var b = Shown(r))
            {
                Assert.Equal(new Size(224, 187), b.Size);
                Assert.Equal(Color.Yellow.ToArgb(), b.GetPixel(0, 0).ToArgb());
            }
            EnterAngle(f, r, "abc");
            Assert.Equal(new Size(200, 100), Shown(r).Size);
        }
        finally { CRotateDIB.BackColor = 0xFFFFFF; f.Close(); }
    }

    [Fact]
    public void ClosingOffersToSaveOnlyATurnNotYetSaved()
    {
        var (f, r) = Host();
        try
        {
            string bmp = Path.Combine(Dir, "p.bmp");
            Picture(200, 100).Save(bmp, ImageFormat.Bmp);
            r.OpenFile(bmp);
            Assert.Equal(0, Answer(f, r.CheckFormClosing, m => m.Close()));
            EnterAngle(f, r, "-45");
            Assert.Equal(1, Answer(f, r.CheckFormClosing, m => m.Close()));
            r.OpenFile(bmp);
            Assert.Equal(0, Answer(f, r.CheckFormClosing, m => m.Close()));
        }
        finally { f.Close(); }
    }

    [Fact]
    public void WheelZoomsAndResizeReqGrowsAndShrinksTheView()
    {
        var (f, r) = Host();
        try
        {
            string bmp = Path.Combine(Dir, "p.bmp");
            Picture(200, 100).Save(bmp, ImageFormat.Bmp);
            r.OpenFile(bmp);
            var pb = r.PB_Picture;
            Point c = new Point(pb.Left + pb.Width / 2, pb.Top + pb.Height / 2);
            pb.PB_MainPicture_MouseWheel(f, new MouseEventArgs(MouseButtons.None, 0, c.X, c.Y, -120));
            Assert.Equal(2f, pb.GetScale());

            Size view = pb.Size;
            r.ResizeReq(new Size(100, 50));
            Assert.Equal(new Size(803, 584), r.Size);
            Assert.Equal(view + new Size(100, 50), pb.Size);
            r.ResizeReq(new Size(-150, -80));
            Assert.Equal(view + new Size(-50, -30), pb.Size);
        }
        finally { f.Close(); }
    }

    [Fact]
    public void BackupRoundTripsSettingsAndLoadsViewSizeMax2As1()
    {
        string data = Path.Combine(Application.UserAppDataPath, "DATA");
        foreach (string p in new[] { "SetupData.xml", "SetupData.xbak" }) File.Delete(Path.Combine(data, p));

        // ファイルが無い時は初期値で作る
        CRotateDIB.BackColor = 0x123456;
        CBackup.LoadFile();
        Assert.Equal(0xFFFFFF, CRotateDIB.BackColor);
        Assert.True(File.Exists(Path.Combine(data, "SetupData.xml")));

        CRotateDIB.BackColor = 0x123456;
        CRotateDIB.ViewSizeMax = 2;
        CRotateDIB.UseOriginalPicture = true;
        CBackup.SaveFile();
        CRotateDIB.BackColor = 0;
        CRotateDIB.ViewSizeMax = 0;
        CRotateDIB.UseOriginalPicture = false;
        CBackup.LoadFile();
        Assert.Equal(0x123456, CRotateDIB.BackColor);
        Assert.Equal(1, CRotateDIB.ViewSizeMax);
        Assert.True(CRotateDIB.UseOriginalPicture);
        CRotateDIB.BackColor = 0xFFFFFF;
    }
}
