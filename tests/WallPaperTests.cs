using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DllPicture;
using DllWallPaper;
using Xunit;

// 壁紙作成: CMultiPicture's canvas, its side panel and dialogs, and CWallPaper.
public class WallPaperTests
{
    class Host : IMultiPicture
    {
        public int FullScreenOff, Saves;
        public void ReviewReq() { }
        public void FullScreenOffReq() { FullScreenOff++; }
        public void SaveMultiPicture() { Saves++; }
        public void ReviewMenuReq() { }
    }

    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly int Black = ColorTranslator.ToWin32(Color.Black);

    // A canvas shown at 1:1, so control points are canvas points.
    static CMultiPicture Canvas(Host host = null, int w = 200, int h = 100)
    {
        var pb = new CMultiPicture(new Container()) { Size = new Size(w, h) };
        pb.Init(host ?? new Host(), new Size(w, h), Black);
        return pb;
    }

    static int[,] Ids(CMultiPicture pb) => ((CViewData)typeof(CMultiPicture).GetField("ViewData", Hidden).GetValue(pb)).ViewPictureID;

    static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Hidden).Invoke(o, args);

    static void Mouse(Control c, string on, MouseButtons b, int x, int y) =>
        typeof(Control).GetMethod(on, Hidden).Invoke(c, new object[] { new MouseEventArgs(b, 1, x, y, 0) });

    static Bitmap Shown(CMultiPicture pb) => new Bitmap(pb.GetViewImage());

    static string Bmp(string dir) => TestFiles.Save(dir, "a.bmp", ImageFormat.Bmp);

    static void Yes(Form f) { f.DialogResult = DialogResult.Yes; f.Close(); }

    static CPictureObject Label(string text, OBJECT_TYPE type, float x, float y) => new CPictureObject
    {
        Type = type, Name = text, Point1 = new PointF(x, y), LabelFontName = FontFamily.GenericSansSerif.Name,
        LabelSize = 14, LabelLineColor = ColorTranslator.ToWin32(Color.White)
    };

    [Fact]
    public void AddedPictureIsTurnedByExifAndCentredAndAnUnreadableFileIsRefused()
    {
        string dir = TestFiles.Dir();
        var pb = Canvas();
        pb.AddFile(TestFiles.ExifJpeg(dir));
        pb.Review();
        var p = pb.PictureList.Single();
        Assert.Equal(new PointF(20, 40), p.GetSize());
        Assert.Equal(new PointF(90, 30), p.GetStartPoint());
        Assert.Equal(1, Ids(pb)[100, 50]);
        Assert.Equal(0, Ids(pb)[85, 50]);
        var b = Shown(pb);
        Assert.True(b.GetPixel(106, 34).B > 200 && b.GetPixel(106, 34).R < 80);   // 左上の青 → 右上
        Assert.True(b.GetPixel(93, 65).R > 200);

        Assert.Single(TestFiles.AnswerDialogs(() => pb.AddFile(Path.Combine(dir, "none.jpg"))));
        Assert.Single(pb.PictureList);
    }

    [Fact]
    public void MouseSelectsDragsZoomsAndBringsToFront()
    {
        string file = Bmp(TestFiles.Dir());
        var pb = Canvas();
        pb.AddFile(file);
        pb.AddFile(file);
        pb.Review();
        Mouse(pb, "OnMouseDown", MouseButtons.Left, 100, 50);
        Assert.Equal(2, pb.CatchPicture.PictureID);
        Mouse(pb, "OnMouseMove", MouseButtons.Left, 130, 50);
        Mouse(pb, "OnMouseUp", MouseButtons.Left, 130, 50);
        Assert.Equal(new PointF(130, 50), pb.CatchPicture.GetCenter());
        pb.PB_MainPicture_MouseWheel(pb, new MouseEventArgs(MouseButtons.None, 0, 130, 50, -1000));
        Assert.Equal(44f, pb.CatchPicture.GetSize().X, 3);

        pb.Review();
        Mouse(pb, "OnMouseDown", MouseButtons.Right, 85, 50);
        Assert.Equal(1, pb.CatchPicture.PictureID);
        Assert.Same(pb.CatchPicture, pb.PictureList.Last());
        Assert.Equal(1, pb.GetCatchPictureSequence());
        var panel = new CCatchPictureButtonView();
        panel.ViewTextSet(pb);
        Assert.Equal("100", panel.Controls.Find("TB_中心X", true)[0].Text);
        Assert.Equal("1", panel.Controls.Find("TB_配置順序", true)[0].Text);
    }

    [Fact]
    public void SidePanelMovesSizesTurnsTrimsAndRemoves()
    {
        var pb = Canvas();
        pb.AddFile(Bmp(TestFiles.Dir()));
        pb.CatchPictureChg(1);
        var p = pb.CatchPicture;
        pb.SizeInc(1);
        Assert.Equal(42f, p.GetSize().X, 3);
        pb.SizeInc(-1);
        Assert.Equal(40f, p.GetSize().X, 3);
        pb.IncAngleAct(90);
        Assert.Equal(20f, p.GetSize().X, 3);
        pb.IncAngleAct(-100);
        Assert.Equal(350f, p.GetAngle(), 3);
        pb.IncAngleAct(10);
        pb.PictureRight();
        pb.PictureDown();
        Assert.Equal(new PointF(101, 51), p.GetCenter());
        pb.CenterSet();
        Assert.Equal(new PointF(100, 50), p.GetCenter());

        // only the trimming shape shows: (85,45) is inside the ellipse and octagon, outside the diamond
        var ids = Ids(pb);
        pb.Set_F_トリミング_円(true);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { ids[100, 50], ids[85, 45], ids[81, 41] });
        pb.Set_F_トリミング_ひし形(true);
        Assert.Equal(new[] { 1, 0 }, new[] { ids[100, 50], ids[85, 45] });
        pb.Set_F_トリミング_八角(true);
        Assert.Equal(new[] { 1, 0 }, new[] { ids[85, 45], ids[82, 41] });

        // サイズ制限: a dragged trimming edge stays on the picture
        pb.Set_F_トリミング_四角(true);
        pb.Set_F_サイズ制限(true);
        Mouse(pb, "OnMouseDown", MouseButtons.Left, 80, 50);
        Mouse(pb, "OnMouseMove", MouseButtons.Left, 10, 50);
        Assert.Equal(80f, p.TrimmingLine.Point1.X);
        Mouse(pb, "OnMouseMove", MouseButtons.Left, 90, 50);
        Mouse(pb, "OnMouseUp", MouseButtons.Left, 90, 50);
        p.SetDIB();
        pb.Review();
        Assert.Equal(new[] { 0, 1 }, new[] { ids[85, 50], ids[95, 50] });
        Assert.Equal(new PointF(120, 60), p.LimitByPicture(new PointF(300, 300)));

        TestFiles.AnswerDialogs(() => pb.Set_F_トリミング_任意図形(true));
        Assert.Equal(OBJECT_TYPE.FREEFIGURE, p.TrimmingLine.Type);
        Assert.Equal(8, p.TrimmingLine.PointList.Count);
        Assert.Equal(new[] { 1, 0 }, new[] { ids[100, 50], ids[85, 50] });

        TestFiles.AnswerDialogs(pb.PictureRemove, Yes);
        Assert.Empty(pb.PictureList);
    }

    [Fact]
    public void EditFileSavedAndOpenedRebuildsTheSameCanvas()
    {
        string dir = TestFiles.Dir();
        var pb = Canvas(null, 300, 150);
        CMultiPicture.ViewDIBBackColor = ColorTranslator.ToWin32(Color.Navy);
        pb.AddFile(Bmp(dir));
        pb.AddFile(TestFiles.ExifJpeg(dir));
        pb.CatchPictureChg(2);
        pb.IncAngleAct(30);
        pb.Set_F_トリミング_円(true);
        pb.PictureLeft();
        pb.TextObjectList.Add(Label("Wall", OBJECT_TYPE.LABEL, 60, 30));
        pb.Review();
        var before = Shown(pb);
        string wpd = Path.Combine(dir, "a.WPD");
        CSave.SaveFile(pb, wpd);

        var other = Canvas(null, 300, 150);
        other.Init(new Host(), new Size(64, 48), Black);
        other.OpenFile(wpd);
        Assert.Equal(new Size(300, 150), other.GetViewSize());
        Assert.Equal(ColorTranslator.ToWin32(Color.Navy), CMultiPicture.ViewDIBBackColor);
        Assert.Equal(3, other.NextPictureID);
        var after = Shown(other);
        for (int y = 0; y < 150; y++)
            for (int x = 0; x < 300; x++)
                Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
        string again = Path.Combine(dir, "b.WPD");
        CSave.SaveFile(other, again);
        Assert.Equal(File.ReadAllText(wpd), File.ReadAllText(again));
    }

    [Fact]
    public void SavedPictureCarriesOneLineAndMultiLineLabels()
    {
        var pb = Canvas(null, 300, 150);
        pb.TextObjectList.Add(Label("One", OBJECT_TYPE.LABEL, 80, 40));
        pb.TextObjectList.Add(Label("Two\nLines", OBJECT_TYPE.TEXT, 150, 100));
        var b = Shown(pb);
        Func<int, int, int, int, bool> white = (x0, y0, x1, y1) =>
            Enumerable.Range(x0, x1 - x0).Any(x => Enumerable.Range(y0, y1 - y0).Any(y => b.GetPixel(x, y).G > 200));
        Assert.True(white(50, 25, 110, 55));
        Assert.True(white(150, 75, 250, 125));
        Assert.False(white(0, 0, 40, 20));
    }

    [Fact]
    public void SizeDialogTakes1To7680By1To4320Only()
    {
        var dlg = new CSizeDlg(new Size(1920, 1080));
        Func<string, string, int> ok = (x, y) =>
        {
            dlg.Controls["TB_SizeX"].Text = x;
            dlg.Controls["TB_SizeY"].Text = y;
            return TestFiles.AnswerDialogs(() => Call(dlg, "B_OK_Click", dlg, EventArgs.Empty)).Count;
        };
        foreach (var bad in new[] { new[] { "0", "1080" }, new[] { "8000", "1080" }, new[] { "1920", "4321" }, new[] { "abc", "1" } })
            Assert.Equal(1, ok(bad[0], bad[1]));
        Assert.Equal(DialogResult.None, dlg.DialogResult);
        Assert.Equal(0, ok("7680", "4320"));
        Assert.Equal(new Size(7680, 4320), dlg.NewSize);
        Call(dlg, "B_ディスプレイサイズ_Click", dlg, EventArgs.Empty);
        Assert.Equal(Screen.PrimaryScreen.Bounds.Width.ToString(), dlg.Controls["TB_SizeX"].Text);
    }

    [Fact]
    public void FullScreenPanelMovesWithArrowsSavesAndLeavesOnAnyOtherKey()
    {
        var host = new Host();
        var pb = Canvas(host);
        pb.AddFile(Bmp(TestFiles.Dir()));
        pb.CatchPictureChg(1);
        var bv = new CButtonView(pb);
        bv.Show();
        Action<Keys> key = k => bv.GetType().GetMethod("ProcessCmdKey", Hidden).Invoke(bv, new object[] { new Message(), k });
        key(Keys.Right);
        key(Keys.Down);
        Assert.Equal(new PointF(101, 51), pb.CatchPicture.GetCenter());
        Assert.True(bv.Controls.Find("B_FullSize", true)[0].Visible);
        ((Button)bv.Controls["B_保存"]).PerformClick();
        Assert.Equal(1, host.Saves);
        Assert.Equal(0, host.FullScreenOff);
        key(Keys.Escape);
        Assert.Equal(1, host.FullScreenOff);
        Assert.True(bv.IsDisposed);
    }

    [Fact]
    public void WallPaperWindowKeepsSettingsTakesDropsFollowsResizeAndPreviewGivesBackTheOldWallpaper()
    {
        CMultiPicture.ViewSize = new Size(1280, 720);
        CMultiPicture.ViewDIBBackColor = 0x123456;
        CWallPaperBackup.SaveFile();
        CMultiPicture.ViewSize = new Size(1, 1);
        CWallPaperBackup.LoadFile();
        Assert.Equal(new Size(1280, 720), CMultiPicture.ViewSize);
        Assert.Equal(0x123456, CMultiPicture.ViewDIBBackColor);

        CMultiPicture.ViewSize = new Size(400, 300);
        CWallPaper.ExtNameAppInitSet = true;
        var w = new CWallPaper();
        Call(w, "Init");
        var pb = (CMultiPicture)w.Controls["PB_Picture"];
        string file = Bmp(TestFiles.Dir());
        Action<string> drop = f => Call(w, "CWallPaper_DragDrop", w,
            new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { f }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        drop(file + ".txt");
        drop(file);
        Assert.Single(pb.PictureList);
        Assert.Equal(1, Ids(pb)[200, 150]);

        w.ClientSize = new Size(1000, 600);
        Assert.Equal(new Size(756, 568), pb.Size);
        Assert.Equal(new Point(774, 30), w.Controls["CatchPictureButtonView"].Location);

        string stub = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".wallpaper-stub");
        string kept = File.Exists(stub) ? File.ReadAllText(stub) : null;
        try
        {
            File.WriteAllText(stub, "/old/wall.jpg");
            Call(w, "TSMI_プレビュー_Click", w, EventArgs.Empty);
            Assert.EndsWith("TestPicture.jpg", File.ReadAllText(stub));
            var close = Application.OpenForms.OfType<CPreViewClose>().Single();
            ((Button)close.Controls["B_プレビュー終了"]).PerformClick();
            Assert.Equal("/old/wall.jpg", File.ReadAllText(stub));
        }
        finally
        {
            if (kept != null) File.WriteAllText(stub, kept); else File.Delete(stub);
            w.Dispose();
        }
    }
}
