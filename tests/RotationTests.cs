/*
 * Drives the rotation main window the way a user would: it starts CMainForm with a file argument,
 * clicks menu items by their captions, and answers every modal box through
 * TestFiles.AnswerDialogs. The list of box titles that AnswerDialogs returns lets a test count how
 * many dialogs a step showed. Each test closes its window in a finally block through
 * AnswerDialogs, so a save prompt on closing is answered instead of blocking the run.
 * CRotateDIB.BackColor is static and shared between tests, so a test that changes it sets it back
 * to 0xFFFFFF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DllRotation;
using MapRotation;
using Xunit;

public class RotationTests
{
    /// <summary>
    /// Wraps the view's image in a new Bitmap so its pixels can be read with GetPixel; where the
    /// result is used for more than its size, the caller disposes it with using.
    /// </summary>
    static Bitmap Shown(CRotation r) => new Bitmap(r.PB_Picture.GetViewImage());

    /// <summary>
    /// PerformClick blocks inside the modal angle box, so the text is typed into TB_Angle and B_OK
    /// is clicked by AnswerDialogs' timer tick while that box is open.
    /// </summary>
    static void EnterAngle(CRotation r, string text)
    {
        TestFiles.AnswerDialogs(() => ((Button)r.Controls["B_Angle"]).PerformClick(), f =>
        {
            f.Controls["TB_Angle"].Text = text;
            ((Button)f.Controls["B_OK"]).PerformClick();
        });
    }

    // 200x100 の BMP
    static string Bmp() => TestFiles.Save(TestFiles.Dir(), "p.bmp", ImageFormat.Bmp, 200, 100);

    // Program と同じく CMainForm を起動する(File はコマンドラインの最初の引数)
    static (CMainForm, CRotation) Start(string File)
    {
        var f = new CMainForm { InitOpenFile = File };
        f.Show();
        return (f, (CRotation)f.Controls["RotationView"]);
    }

    /// <summary>
    /// Searches the drop-down items of every top-level menu. Single throws when no item or more
    /// than one item has the caption, so captions must be unique across all menus.
    /// </summary>
    static ToolStripItem Menu(Form f, string Text) => f.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
        .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Text == Text);

    /// <summary>
    /// Returns the titles of all boxes answered. Pick types File into the first file dialog, and
    /// any box without two combo boxes, such as an error message, is closed with OK.
    /// </summary>
    static List<string> Choose(Form f, string Item, string File) => TestFiles.AnswerDialogs(Menu(f, Item).PerformClick, TestFiles.Pick(File));

    [Fact]
    public void CommandLinePictureIsShownTurnedAndSavedThroughTheMenu()
    {
        var (f, r) = Start(Bmp());
        try
        {
            Assert.Equal(new Size(200, 100), Shown(r).Size);
            EnterAngle(r, "90");
            string Saved = Path.Combine(TestFiles.Dir(), "turned.bmp");
            Choose(f, "ファイルに保存", Saved);
            using (var b = new Bitmap(Saved))
            using (var s = Shown(r))
            {
                // A 90-degree turn swaps 200x100 into 100x200. The three points cover the blue
                // block, the red area beside it and the lower red part, so a saved file that
                // differs from the view fails.
                Assert.Equal(new Size(100, 200), b.Size);
                foreach (var p in new[] { new Point(90, 10), new Point(10, 10), new Point(50, 150) })
                    Assert.Equal(s.GetPixel(p.X, p.Y), b.GetPixel(p.X, p.Y));
            }
            // 形式は拡張子で決まる
            foreach (var e in new[] { (".jpg", ImageFormat.Jpeg), (".gif", ImageFormat.Gif), (".tif", ImageFormat.Tiff) })
            {
                // Only the extension changes, so the same folder gets turned.jpg, turned.gif and
                // turned.tif, and each file's RawFormat must match the format its extension names.
                Saved = Path.ChangeExtension(Saved, e.Item1);
                Choose(f, "ファイルに保存", Saved);
                using (var b = Image.FromFile(Saved)) Assert.Equal(e.Item2, b.RawFormat);
            }
        }
        finally { TestFiles.AnswerDialogs(f.Close); }
    }

    [Fact]
    public void SavingAfterAFileThatIsNoPictureWritesNothingAndKeepsTheWindow()
    {
        var (f, r) = Start(null);
        try
        {
            string Folder = TestFiles.Dir(), Text = Path.Combine(Folder, "x.jpg"), Saved = Path.Combine(Folder, "y.bmp");
            File.WriteAllText(Text, "no picture");
            // The text file named x.jpg gives two boxes, the file dialog and the error that it is
            // no picture. The following save then opens no box at all and writes nothing.
            Assert.Equal(2, Choose(f, "ファイルを開く", Text).Count); // ダイアログとエラー
            Assert.Empty(Choose(f, "ファイルに保存", Saved));
            Assert.False(File.Exists(Saved));
            Assert.True(f.Visible);
        }
        finally { TestFiles.AnswerDialogs(f.Close); }
    }

    [Fact]
    public void OpenMenuAppliesExifOrientationOfEitherByteOrderAndReadsPaletteGif()
    {
        var (f, r) = Start(null);
        try
        {
            string Folder = TestFiles.Dir();
            foreach (bool mm in new[] { true, false })
            {
                Choose(f, "ファイルを開く", TestFiles.ExifJpeg(Folder, mm, 200, 100));
                Assert.Equal(new Size(100, 200), Shown(r).Size);
            }
            Choose(f, "ファイルを開く", TestFiles.Save(Folder, "p.gif", ImageFormat.Gif, 200, 100));
            using (var b = Shown(r))
            {
                Assert.Equal(new Size(200, 100), b.Size);
                // GIF saving reduces the colours, so the top-left blue pixel is checked with a
                // tolerance rather than as exact Color.Blue.
                Color c = b.GetPixel(0, 0); // GIF は減色される
                Assert.True(c.R < 16 && c.B > 240, c.ToString());
            }
        }
        finally { TestFiles.AnswerDialogs(f.Close); }
    }

    [Fact]
    public void AngleDialogTurnsClockwiseByEnteredAngleAndTextThatIsNoNumberLeavesItUnturned()
    {
        CRotateDIB.BackColor = 0xFFFF00;
        var (f, r) = Start(Bmp());
        try
        {
            EnterAngle(r, "90");
            using (var b = Shown(r))
            {
                Assert.Equal(new Size(100, 200), b.Size);
                // Picture(200,100) paints blue over x 0..50, y 0..50. Turned clockwise into
                // 100x200, that block covers x 50..100, y 0..50, so (90,10) is blue and (10,10) is
                // red.
                Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(90, 10).ToArgb()); // 左上 → 右上
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(10, 10).ToArgb());
            }
            EnterAngle(r, "30");
            using (var b = Shown(r))
            {
                // The 30-degree result is 224x187, not the 187x224 that 120 degrees would give, so
                // each angle applies to the unturned picture rather than adding to the last turn.
                // Outside the turned picture, the corner is filled with BackColor, here yellow.
                Assert.Equal(new Size(224, 187), b.Size); // 200cos30+100sin30, 200sin30+100cos30 の切り上げ
                Assert.Equal(Color.Yellow.ToArgb(), b.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(112, 93).ToArgb());
            }
            // Text that is no number brings the view back to the unturned 200x100.
            EnterAngle(r, "abc");
            Assert.Equal(new Size(200, 100), Shown(r).Size);
        }
        finally { CRotateDIB.BackColor = 0xFFFFFF; TestFiles.AnswerDialogs(f.Close); }
    }

    [Fact]
    public void ClosingOffersToSaveOnlyATurnNotYetSaved()
    {
        string bmp = Bmp();
        var (f, r) = Start(bmp);
        // Closing the window answers no box while no turn has been made; after the -45 turn,
        // exactly one box (the offer to save) is closed.
        Assert.Empty(TestFiles.AnswerDialogs(Menu(f, "アプリケーションの終了").PerformClick, m => m.Close()));
        Assert.True(f.IsDisposed);
        (f, r) = Start(bmp);
        EnterAngle(r, "-45");
        Assert.Single(TestFiles.AnswerDialogs(Menu(f, "アプリケーションの終了").PerformClick, m => m.Close()));
    }

    [Fact]
    public void WheelZoomsAndTheViewFollowsTheWindowSize()
    {
        var (f, r) = Start(Bmp());
        try
        {
            var pb = r.PB_Picture;
            // OnMouseWheel is protected, so it is called through reflection at the centre of the
            // client area; a delta of -120, one notch down, brings the scale to 2.
            typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new object[] { new MouseEventArgs(MouseButtons.None, 0, f.ClientSize.Width / 2, f.ClientSize.Height / 2, -120) });
            Assert.Equal(2f, pb.GetScale());

            // The picture box follows the client size by the same amounts: 100x50 larger, then
            // 150x80 smaller, leaves it 50x30 smaller than at the start.
            Size view = pb.Size;
            f.ClientSize += new Size(100, 50);
            Assert.Equal(view + new Size(100, 50), pb.Size);
            f.ClientSize -= new Size(150, 80);
            Assert.Equal(view + new Size(-50, -30), pb.Size);
        }
        finally { TestFiles.AnswerDialogs(f.Close); }
    }

    [Fact]
    public void AboutBoxShowsNameVersionDateAndCopyright()
    {
        var (f, r) = Start(null);
        try
        {
            string Shown = "";
            TestFiles.AnswerDialogs(Menu(f, "バージョン情報").PerformClick, d =>
            {
                // Joins the about box title with each control's text, separated by "|", so each
                // expected string can be found anywhere in it.
                Shown = d.Text + string.Concat(d.Controls.Cast<Control>().Select(c => "|" + c.Text));
                d.Close();
            });
            foreach (string s in new[] { "回転専科 のバージョン情報", "Version 2.2.5", "2020/04/15", "2012" }) Assert.Contains(s, Shown);
        }
        finally { TestFiles.AnswerDialogs(f.Close); }
    }

    [Fact]
    public void BackupRoundTripsSettingsAndLoadsViewSizeMax2As1()
    {
        string data = Path.Combine(Application.UserAppDataPath, "DATA");
        foreach (string p in new[] { "SetupData.xml", "SetupData.xbak" }) File.Delete(Path.Combine(data, p));

        // ファイルが無い時は初期値で作る
        CRotateDIB.BackColor = 0x123456;
        // With neither file present, LoadFile resets BackColor from 0x123456 to the default
        // 0xFFFFFF and writes SetupData.xml.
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
        // A saved ViewSizeMax of 2 comes back as 1.
        Assert.Equal(1, CRotateDIB.ViewSizeMax);
        Assert.True(CRotateDIB.UseOriginalPicture);

        // 壊れたファイルはバックアップから読み、両方壊れていれば初期値にする(CFile のループ)
        string xml = Path.Combine(data, "SetupData.xml"), xbak = Path.Combine(data, "SetupData.xbak");
        CBackup.SaveFile();
        File.WriteAllText(xml, "broken");
        // A broken SetupData.xml gives one box, and the value is read from SetupData.xbak. With
        // both files broken there are two boxes, the defaults are used and rewritten, and 16777215
        // is 0xFFFFFF in decimal.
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
