/*
 * Tests the wallpaper maker's CMultiPicture canvas, its side panel, its dialogs, the CWallPaper
 * window and the settings backup. Private fields and handlers are reached by reflection with the
 * Hidden flags: the ViewData ID grid, the protected mouse handlers, and dialog click handlers. The
 * ID grid is indexed [x, y] and holds the ID of the picture drawn at each canvas point, with 0
 * where there is none; tests use it to check placement and trimming. CMultiPicture.ViewSize and
 * ViewDIBBackColor are statics shared by every canvas, so tests set them before opening a window.
 * The wallpaper's path is kept in a file under HOME, which OnWallpaper sets beforehand and
 * restores afterwards.
 */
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
using Microsoft.Win32;
using Xunit;

// 壁紙作成: CMultiPicture's canvas, its side panel and dialogs, and CWallPaper.
public class WallPaperTests
{
    /// <summary>
    /// Implements IMultiPicture with empty bodies, so a canvas can be used with no CWallPaper
    /// window behind it.
    /// </summary>
    class Host : IMultiPicture
    {
        public void ReviewReq() { }
        public void FullScreenOffReq() { }
        public void SaveMultiPicture() { }
        public void ReviewMenuReq() { }
    }

    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly int Black = ColorTranslator.ToWin32(Color.Black);

    // A canvas shown at 1:1, so control points are canvas points.
    static CMultiPicture Canvas(int w = 200, int h = 100)
    {
        // The control size and the view size passed to Init are equal, which is what makes control
        // points and canvas points the same.
        var pb = new CMultiPicture(new Container()) { Size = new Size(w, h) };
        pb.Init(new Host(), new Size(w, h), Black);
        return pb;
    }

    /// <summary>
    /// With a 200x100 canvas the grid is read as [100, 50] for the centre, so the first index is x.
    /// </summary>
    static int[,] Ids(CMultiPicture pb) => ((CViewData)typeof(CMultiPicture).GetField("ViewData", Hidden).GetValue(pb)).ViewPictureID;

    static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Hidden).Invoke(o, args);

    /// <summary>
    /// The protected OnMouse* handler named by on is invoked with one click and no wheel delta.
    /// </summary>
    static void Mouse(Control c, string on, MouseButtons b, int x, int y) =>
        typeof(Control).GetMethod(on, Hidden).Invoke(c, new object[] { new MouseEventArgs(b, 1, x, y, 0) });

    static Bitmap Shown(CMultiPicture pb) => new Bitmap(pb.GetViewImage());

    static string Bmp(string dir) => TestFiles.Save(dir, "a.bmp", ImageFormat.Bmp);

    static void Yes(Form f) { f.DialogResult = DialogResult.Yes; f.Close(); }

    // 壁紙作成 as Program starts it, with file as the command line's first argument.
    static (CWallPaper, CMultiPicture) Window(string file = null)
    {
        var w = new CWallPaper { InitOpenFile = file };
        w.Show();
        // Handles queued window messages before the test reads the canvas or the panel.
        Application.DoEvents();
        return (w, (CMultiPicture)w.Controls["PB_Picture"]);
    }

    /// <summary>
    /// Looks up a top-level menu item by its Name key, not by its caption.
    /// </summary>
    static void Menu(CWallPaper w, string item) => w.MainMenuStrip.Items[item].PerformClick();

    /// <summary>
    /// Find searches the side panel's nested controls, and the first match is used.
    /// </summary>
    static Control Panel(CWallPaper w, string name) => w.Controls["CatchPictureButtonView"].Controls.Find(name, true)[0];

    // The file in which the wallpaper stand-in keeps the wallpaper's path.
    static readonly string Stub = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".wallpaper-stub");

    // Runs the action with the wallpaper stand-in's file set to old, and puts the user's own back.
    static void OnWallpaper(string old, Action action)
    {
        // Null marks a file that did not exist, so afterwards it is deleted rather than rewritten.
        string kept = File.Exists(Stub) ? File.ReadAllText(Stub) : null;
        try
        {
            File.WriteAllText(Stub, old);
            action();
        }
        finally
        {
            if (kept != null) File.WriteAllText(Stub, kept); else File.Delete(Stub);
        }
    }

    static string Wallpaper() => File.ReadAllText(Stub);

    /// <summary>
    /// Builds a label or text object with a white line colour and size 14, so on the black test
    /// canvas its pixels show up with a high green value.
    /// </summary>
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
        // The 40x20 JPEG is turned by its EXIF tag into 20x40 and centred on 200x100, so it starts
        // at (100-10, 50-20) = (90,30). The point x 85 lies left of it, so its ID is 0.
        Assert.Equal(new PointF(20, 40), p.GetSize());
        Assert.Equal(new PointF(90, 30), p.GetStartPoint());
        Assert.Equal(1, Ids(pb)[100, 50]);
        Assert.Equal(0, Ids(pb)[85, 50]);
        var b = Shown(pb);
        // The blue block at the top left, 10x10, lands at the top right after the clockwise turn:
        // x 100..110, y 30..40 on the canvas.
        Assert.True(b.GetPixel(106, 34).B > 200 && b.GetPixel(106, 34).R < 80);   // 左上の青 → 右上
        Assert.True(b.GetPixel(93, 65).R > 200);

        // A file that does not exist gives one box, and the list keeps its one picture.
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
        // Both copies sit on the centre; the press chooses ID 2, the one added last, which is
        // drawn on top.
        Assert.Equal(2, pb.CatchPicture.PictureID);
        Mouse(pb, "OnMouseMove", MouseButtons.Left, 130, 50);
        Mouse(pb, "OnMouseUp", MouseButtons.Left, 130, 50);
        Assert.Equal(new PointF(130, 50), pb.CatchPicture.GetCenter());
        pb.PB_MainPicture_MouseWheel(pb, new MouseEventArgs(MouseButtons.None, 0, 130, 50, -1000));
        Assert.Equal(44f, pb.CatchPicture.GetSize().X, 3);

        pb.Review();
        // Picture 2 now spans about x 108..152, so (85,50) hits only picture 1. A right press
        // chooses it and moves it to the end of PictureList, whose index 1 is the sequence the
        // panel shows.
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
        // One SizeInc step changes the 40 width to 42, and the opposite step brings it back.
        pb.SizeInc(1);
        Assert.Equal(42f, p.GetSize().X, 3);
        pb.SizeInc(-1);
        Assert.Equal(40f, p.GetSize().X, 3);
        pb.IncAngleAct(90);
        // GetSize gives the turned extent, so at 90 degrees the width is the height, 20. Then 90 -
        // 100 = -10 wraps to 350, and +10 brings the picture back to 0.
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
        // With サイズ制限 on, dragging the left trimming edge at x 80 out to x 10 leaves it at 80.
        // Dragging it in to 90 moves it, and the canvas shows this once SetDIB and Review redraw
        // it.
        Mouse(pb, "OnMouseDown", MouseButtons.Left, 80, 50);
        Mouse(pb, "OnMouseMove", MouseButtons.Left, 10, 50);
        Assert.Equal(80f, p.TrimmingLine.Point1.X);
        Mouse(pb, "OnMouseMove", MouseButtons.Left, 90, 50);
        Mouse(pb, "OnMouseUp", MouseButtons.Left, 90, 50);
        p.SetDIB();
        pb.Review();
        Assert.Equal(new[] { 0, 1 }, new[] { ids[85, 50], ids[95, 50] });
        // A point past the picture is clamped to its bottom-right corner, (80+40, 40+20).
        Assert.Equal(new PointF(120, 60), p.LimitByPicture(new PointF(300, 300)));

        // Choosing 任意図形 opens a box, answered with OK, and turns the trimming line into an
        // eight-point FREEFIGURE.
        TestFiles.AnswerDialogs(() => pb.Set_F_トリミング_任意図形(true));
        Assert.Equal(OBJECT_TYPE.FREEFIGURE, p.TrimmingLine.Type);
        Assert.Equal(8, p.TrimmingLine.PointList.Count);
        Assert.Equal(new[] { 1, 0 }, new[] { ids[100, 50], ids[85, 50] });

        TestFiles.AnswerDialogs(pb.PictureRemove, Yes);
        Assert.Empty(pb.PictureList);
    }

    [Fact]
    public void EditFileNamedOnTheCommandLineOrPickedRebuildsTheCanvasAndOtherFilesAreRefused()
    {
        string dir = TestFiles.Dir();
        var pb = Canvas(300, 150);
        CMultiPicture.ViewDIBBackColor = ColorTranslator.ToWin32(Color.Navy);
        string bmp = Bmp(dir);
        pb.AddFile(bmp);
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
        // Checks that a canvas rebuilt from the .WPD has the saved view size, back colour and next
        // ID (3, after two pictures), and every pixel equal to the canvas before saving.
        Action<CMultiPicture> rebuilt = other =>
        {
            Assert.Equal(new Size(300, 150), other.GetViewSize());
            Assert.Equal(ColorTranslator.ToWin32(Color.Navy), CMultiPicture.ViewDIBBackColor);
            Assert.Equal(3, other.NextPictureID);
            var after = Shown(other);
            for (int y = 0; y < 150; y++)
                for (int x = 0; x < 300; x++)
                    Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
        };

        // ViewSize is set to 64x48 first, so a 300x150 view can only have come from the file.
        CMultiPicture.ViewSize = new Size(64, 48);
        var (w, shown) = Window(wpd);
        rebuilt(shown);
        w.Dispose();

        // 壁紙データファイルではありません
        CMultiPicture.ViewSize = new Size(64, 48);
        // A .bmp on the command line gives one box. Picking it from the edit menu gives two boxes,
        // the file dialog and the error, and the view keeps 64x48.
        Assert.Single(TestFiles.AnswerDialogs(() => (w, shown) = Window(bmp)));
        Assert.Equal(2, TestFiles.AnswerDialogs(() => Menu(w, "TSMI_保存データ編集"), TestFiles.Pick(bmp)).Count);
        Assert.Equal(new Size(64, 48), shown.GetViewSize());
        TestFiles.AnswerDialogs(() => Menu(w, "TSMI_保存データ編集"), TestFiles.Pick(wpd));
        rebuilt(shown);
        w.Dispose();
    }

    [Fact]
    public void SavedPictureCarriesOneLineAndMultiLineLabels()
    {
        var pb = Canvas(300, 150);
        pb.TextObjectList.Add(Label("One", OBJECT_TYPE.LABEL, 80, 40));
        pb.TextObjectList.Add(Label("Two\nLines", OBJECT_TYPE.TEXT, 150, 100));
        var b = Shown(pb);
        // Tells whether any pixel in the rectangle from (x0,y0) up to (x1,y1) has green above 200;
        // on the black canvas only the white label lines give that.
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
            // B_OK_Click is private and is called directly. The returned count is the number of
            // error boxes it showed.
            return TestFiles.AnswerDialogs(() => Call(dlg, "B_OK_Click", dlg, EventArgs.Empty)).Count;
        };
        // A height of 4321 is over the limit: one box, and DialogResult stays None, so the dialog
        // would stay open.
        Assert.Equal(1, ok("1920", "4321"));
        Assert.Equal(DialogResult.None, dlg.DialogResult);
        Assert.Equal(0, ok("7680", "4320"));
        Assert.Equal(new Size(7680, 4320), dlg.NewSize);
        Call(dlg, "B_ディスプレイサイズ_Click", dlg, EventArgs.Empty);
        Assert.Equal(Screen.PrimaryScreen.Bounds.Width.ToString(), dlg.Controls["TB_SizeX"].Text);
    }

    [Fact]
    public void FullScreenFromTheMenuShowsThePanelThatMovesWithArrowsSavesAndLeavesOnAnyOtherKey()
    {
        var (w, pb) = Window();
        pb.AddFile(Bmp(TestFiles.Dir()));
        pb.CatchPictureChg(1);
        PointF centre = pb.CatchPicture.GetCenter();
        Menu(w, "TSMI_全画面表示");
        Assert.Equal(FormBorderStyle.None, w.FormBorderStyle);
        var bv = Application.OpenForms.OfType<CButtonView>().Single();
        // ProcessCmdKey is protected, so each key is sent through reflection with an empty
        // Message.
        Action<Keys> key = k => bv.GetType().GetMethod("ProcessCmdKey", Hidden).Invoke(bv, new object[] { new Message(), k });
        key(Keys.Right);
        key(Keys.Down);
        // Each arrow key moves the chosen picture by one canvas point, so Right then Down adds
        // (1,1).
        Assert.Equal(centre + new SizeF(1, 1), pb.CatchPicture.GetCenter());
        Assert.True(bv.Controls.Find("B_FullSize", true)[0].Visible);
        // The save button's last box is the edit-data save dialog, which is closed without
        // choosing a file.
        var seen = TestFiles.AnswerDialogs(((Button)bv.Controls["B_保存"]).PerformClick, m => m.Close());
        Assert.Equal("編集用データ保存", seen.Last());
        key(Keys.Escape);
        Assert.True(bv.IsDisposed);
        Assert.Equal(FormBorderStyle.Sizable, w.FormBorderStyle);
        w.Dispose();
    }

    [Fact]
    public void TextModeClickPlacesTheLabelMadeInTheDialogAndRightClickDeletesIt()
    {
        var (w, pb) = Window();
        Menu(w, "TSMI_テキスト追加");
        // BitMapToSrc turns a canvas point into a control point, because the window's canvas is
        // not shown at 1:1.
        Point at = pb.BitMapToSrc(new PointF(100, 80));
        TestFiles.AnswerDialogs(() => Mouse(pb, "OnMouseDown", MouseButtons.Left, at.X, at.Y), f =>
        {
            f.Controls["TB_挿入文字"].Text = "Hello";
            ((Button)f.Controls["B_OK"]).PerformClick();
        });
        var label = pb.TextObjectList.Single();
        Assert.Equal("Hello", label.Name);
        Assert.Equal(100f, label.Point1.X, 0);
        Assert.False(pb.GetStringPaintMode());
        // A right press on the label asks first, and the answer Yes deletes it.
        TestFiles.AnswerDialogs(() => Mouse(pb, "OnMouseDown", MouseButtons.Right, at.X, at.Y), Yes);
        Assert.Empty(pb.TextObjectList);
        w.Dispose();
    }

    [Fact]
    public void ClickOnALabelLeavesThePanelWithNoPicture()
    {
        var (w, pb) = Window();
        pb.AddFile(Bmp(TestFiles.Dir()));
        pb.TextObjectList.Add(Label("Label", OBJECT_TYPE.LABEL, 30, 30));
        pb.Review();
        Point picture = pb.BitMapToSrc(pb.PictureList[0].GetCenter()), label = pb.BitMapToSrc(new PointF(30, 30));
        Mouse(pb, "OnMouseDown", MouseButtons.Left, picture.X, picture.Y);
        Assert.True(Panel(w, "GB_Button").Enabled);
        // a press on the trimming edge, then the label: the next press on the picture chooses it again
        pb.Set_F_トリミング_四角(true);
        // The press lands 5 points inside the picture's left side, on the square trimming edge, so
        // it grabs the edge rather than the picture.
        Point edge = pb.BitMapToSrc(new PointF(pb.PictureList[0].GetStartPoint().X + 5, pb.PictureList[0].GetCenter().Y));
        Mouse(pb, "OnMouseDown", MouseButtons.Left, edge.X, edge.Y);
        Mouse(pb, "OnMouseUp", MouseButtons.Left, edge.X, edge.Y);
        Mouse(pb, "OnMouseDown", MouseButtons.Left, label.X, label.Y);
        Assert.False(Panel(w, "GB_Button").Enabled);
        ((Button)Panel(w, "B_サイズ大")).PerformClick();
        Assert.Equal(40f, pb.PictureList[0].GetSize().X, 3);
        Mouse(pb, "OnMouseDown", MouseButtons.Left, edge.X, edge.Y);
        Assert.True(Panel(w, "GB_Button").Enabled);
        w.Dispose();
    }

    [Fact]
    public void BackColourMenuPaintsTheCanvas()
    {
        var (w, pb) = Window();
        TestFiles.AnswerDialogs(() => Menu(w, "TSMI_背景色"), f =>
        {
            // Finds the swatch inside the colour dialog's BaseColorControl whose private
            // internalcolor field is Lime, clicks it through the protected OnClick, then presses
            // OK.
            var swatch = f.Controls.Cast<Control>().Single(c => c.GetType().Name == "BaseColorControl").Controls.Cast<Control>()
                .First(c => Color.Lime.Equals(c.GetType().GetField("internalcolor", Hidden).GetValue(c)));
            typeof(Control).GetMethod("OnClick", Hidden).Invoke(swatch, new object[] { EventArgs.Empty });
            f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        });
        Assert.Equal(ColorTranslator.ToWin32(Color.Lime), CMultiPicture.ViewDIBBackColor);
        Assert.Equal(Color.Lime.ToArgb(), Shown(pb).GetPixel(0, 0).ToArgb());
        w.Dispose();
    }

    [Fact]
    public void WallpaperSaveWritesTheTypeOfTheListEntryAndOnYesSetsTheWallpaperAndEditFile()
    {
        string dir = TestFiles.Dir();
        var (w, pb) = Window();
        pb.AddFile(Bmp(dir));
        // The saved format follows the type list entry i, not the .pic extension: entries 0 to 4
        // give BMP, JPEG, JPEG, GIF and TIFF.
        var types = new[] { ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Tiff };
        OnWallpaper("/old/wall.jpg", () =>
        {
            // the last one is answered No: the wallpaper stays and no edit file is written
            for (int i = 0; i < types.Length; i++)
            {
                string name = Path.Combine(dir, "w" + i);
                // Pick gives the n-th file dialog the n-th name, first the picture, then the .WPD.
                // The Yes or No box between them gets Yes for i < 4, and No for the last save.
                TestFiles.AnswerDialogs(() => Menu(w, "TSMI_壁紙保存"), TestFiles.Pick(i < 4 ? DialogResult.Yes : DialogResult.No, i, name + ".pic", name + ".WPD"));
                using (var saved = Image.FromFile(name + ".pic")) Assert.Equal(types[i], saved.RawFormat);
                Assert.Equal(i < 4, File.Exists(name + ".WPD"));
                // After the No, the wallpaper still names w3.pic, hence Math.Min(i, 3).
                Assert.Equal(Path.Combine(dir, "w" + Math.Min(i, 3) + ".pic"), Wallpaper());
            }
        });
        w.Dispose();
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

        // the start registers .WPD to open with this program
        Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\.WPD", false);
        CWallPaper.ExtNameAppInitSet = false;
        CMultiPicture.ViewSize = new Size(400, 300);
        var (w, pb) = Window();
        string progId = (string)Registry.CurrentUser.OpenSubKey("Software\\Classes\\.WPD").GetValue("");
        string command = (string)Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + progId + "\\shell\\open\\command").GetValue("");
        Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command);
        string file = Bmp(TestFiles.Dir());
        Action<string> drop = f => Call(w, "CWallPaper_DragDrop", w,
            new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { f }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        // A dropped name ending in .txt is refused. The bmp is added and centred at (200,150) on
        // the 400x300 view.
        drop(file + ".txt");
        drop(file);
        Assert.Single(pb.PictureList);
        Assert.Equal(1, Ids(pb)[200, 150]);

        // The canvas and the side panel follow the new client size, with the fixed sizes and
        // positions asserted below.
        w.ClientSize = new Size(1000, 600);
        Assert.Equal(new Size(756, 568), pb.Size);
        Assert.Equal(new Point(774, 30), w.Controls["CatchPictureButtonView"].Location);

        OnWallpaper("/old/wall.jpg", () =>
        {
            // Preview sets the wallpaper to a TestPicture.jpg, and pressing B_プレビュー終了 puts the old
            // path back.
            Menu(w, "TSMI_プレビュー");
            Assert.EndsWith("TestPicture.jpg", Wallpaper());
            var close = Application.OpenForms.OfType<CPreViewClose>().Single();
            ((Button)close.Controls["B_プレビュー終了"]).PerformClick();
            Assert.Equal("/old/wall.jpg", Wallpaper());
            pb.DrawToBitmap(new Bitmap(10, 10), new Rectangle(0, 0, 10, 10));   // the window shows its picture again
        });
        w.Dispose();
    }
}
