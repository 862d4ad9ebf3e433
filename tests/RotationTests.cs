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

    static CRotateDIB Dib(Bitmap b)
    {
        var ms = new MemoryStream();
        b.Save(ms, ImageFormat.Bmp);
        var d = new CRotateDIB();
        d.SetDIBData(ms);
        return d;
    }

    static Bitmap Shown(CRotation r) => new Bitmap(r.PB_Picture.GetViewImage());

    static void EnterAngle(CRotation r, string text)
    {
        TestFiles.AnswerDialogs(() => ((Button)r.Controls["B_Angle"]).PerformClick(), f =>
        {
            f.Controls["TB_Angle"].Text = text;
            ((Button)f.Controls["B_OK"]).PerformClick();
        });
    }

    // 200x100 の BMP
    static string Bmp()
    {
        string bmp = Path.Combine(Dir, "p.bmp");
        TestFiles.Picture(200, 100).Save(bmp, ImageFormat.Bmp);
        return bmp;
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
        d.SetRotateDIB(Dib(TestFiles.Picture(4, 2)), 90);
        Assert.Equal(new Size(2, 4), d.GetSize());
        using (var b = new Bitmap(d.GetBitMapDataAll()))
        {
            Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(1, 0).ToArgb()); // 左上 → 右上(時計回り)
            Assert.Equal(Color.Red.ToArgb(), b.GetPixel(0, 0).ToArgb());
        }

        d.SetRotateDIB(Dib(TestFiles.Picture(200, 100)), 30);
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
                r.OpenFile(TestFiles.ExifJpeg(Dir, mm, 200, 100));
                Assert.Equal(new Size(100, 200), Shown(r).Size);
            }
            string gif = Path.Combine(Dir, "p.gif");
            TestFiles.Picture(200, 100).Save(gif, ImageFormat.Gif);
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
            string bmp = Bmp();
            r.OpenFile(bmp);
            EnterAngle(r, "30");
            using (var b = Shown(r))
            {
                Assert.Equal(new Size(224, 187), b.Size);
                Assert.Equal(Color.Yellow.ToArgb(), b.GetPixel(0, 0).ToArgb());
            }
            EnterAngle(r, "abc");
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
            string bmp = Bmp();
            r.OpenFile(bmp);
            Assert.Equal(0, TestFiles.AnswerDialogs(r.CheckFormClosing, m => m.Close()).Count);
            EnterAngle(r, "-45");
            Assert.Equal(1, TestFiles.AnswerDialogs(r.CheckFormClosing, m => m.Close()).Count);
            r.OpenFile(bmp);
            Assert.Equal(0, TestFiles.AnswerDialogs(r.CheckFormClosing, m => m.Close()).Count);
        }
        finally { f.Close(); }
    }

    [Fact]
    public void WheelZoomsAndResizeReqGrowsAndShrinksTheView()
    {
        var (f, r) = Host();
        try
        {
            string bmp = Bmp();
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

        // 壊れたファイルはバックアップから読み、両方壊れていれば初期値にする(CFile のループ)
        string xml = Path.Combine(data, "SetupData.xml"), xbak = Path.Combine(data, "SetupData.xbak");
        CBackup.SaveFile();
        File.WriteAllText(xml, "broken");
        Assert.Single(TestFiles.AnswerDialogs(CBackup.LoadFile));
        Assert.Equal(0x123456, CRotateDIB.BackColor);
        File.WriteAllText(xml, "broken");
        File.WriteAllText(xbak, "broken");
        Assert.Equal(2, TestFiles.AnswerDialogs(CBackup.LoadFile).Count);
        Assert.Equal(0xFFFFFF, CRotateDIB.BackColor);
        Assert.Contains("16777215", File.ReadAllText(xml));
        CRotateDIB.BackColor = 0xFFFFFF;
    }
}
