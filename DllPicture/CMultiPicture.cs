/*
 * Composites several pictures into one shared view bitmap (ViewData) and lets the user pick, move,
 * zoom, rotate, restack and trim them, and place text on top. Every edit changes CatchPicture or
 * PictureList and then calls Review. Review clears ViewData to the background color, has each
 * picture draw itself in list order, hands the result to the base class as DIBData, rebuilds the
 * overlay objects and notifies the host through IMultiPicture. Init must run before any other
 * member, because ViewData and MultiPictureInterfase stay null until then. Mouse drags repaint at
 * once and defer the full re-render to the T_Review timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DllExifData;
using DllShare;

namespace DllPicture {
    /// <summary>
    /// CatchPicture is the selected picture, and null means nothing is selected; the overlays drawn
    /// on screen are rebuilt from it and from TextObjectList.
    /// </summary>
    public class CMultiPicture : CPictureBase {
        /// <summary>
        /// Host callback set in Init. ReviewReq and ReviewMenuReq let the host refresh its own
        /// display and menus after changes here.
        /// </summary>
        internal IMultiPicture MultiPictureInterfase;
        internal CPictureData CatchPicture;
        /// <summary>
        /// Canvas that every picture draws into. Its ViewPictureID array maps each pixel to the ID
        /// of the picture there and drives click selection. It is recreated whenever the size
        /// changes or a file is opened.
        /// </summary>
        private CViewData ViewData;
        /// <summary>
        /// Set by TimerReviewReq so that the next timer tick calls ViewInit once before
        /// re-rendering.
        /// </summary>
        private bool InitReq;
        /// <summary>
        /// Static, so the value is shared by every instance; Init and ViewSizeChange overwrite it.
        /// </summary>
        public static Size ViewSize = Screen.PrimaryScreen.Bounds.Size;
        /// <summary>
        /// Win32 COLORREF value from ColorTranslator.ToWin32; Review casts it to uint for
        /// ClearData.
        /// </summary>
        public static int ViewDIBBackColor = ColorTranslator.ToWin32(Color.DarkCyan);
        internal static int SelectPictureColor = ColorTranslator.ToWin32(Color.Red);
        internal static int TrimmingLineColor = ColorTranslator.ToWin32(Color.Yellow);

        public PointF MouseDownPoint;
        /// <summary>
        /// While true, the next left click places a new text object instead of selecting anything.
        /// </summary>
        private bool StringPaintMode;
        /// <summary>
        /// While true, trimming-line drags are clamped through LimitByTrimmingLine or
        /// LimitByPicture.
        /// </summary>
        private bool F_サイズ制限;
        /// <summary>
        /// Each flag below is written by its matching setter, and setting it to true applies the
        /// matching trimming shape; only the last flag is read again, by FreePictureChg.
        /// </summary>
        private bool F_トリミング_OFF;
        private bool F_トリミング_円;
        private bool F_トリミング_四角;
        private bool F_トリミング_ひし形;
        private bool F_トリミング_八角;
        private bool F_トリミング_任意図形;

        /// <summary>
        /// Draw order: index 0 is painted first, so later entries lie on top of earlier ones.
        /// </summary>
        internal List<CPictureData> PictureList = new List<CPictureData>();
        internal List<CPictureObject> TextObjectList = new List<CPictureObject>();
        /// <summary>
        /// Index into TextObjectList of the text being dragged, or -1 for none; MouseUp resets it.
        /// </summary>
        private int SelectTextObjectNumber = -1;
        /// <summary>
        /// IDs start at 1 because CatchPictureChg treats an ID of 0 as no picture and clears the
        /// selection.
        /// </summary>
        internal int NextPictureID = 1;
        /// <summary>
        /// Hit code from GetMousePosition at mouse down. 0 means no handle; 1 and 2 drag the X of
        /// Point1 and Point2; 3 and 4 drag their Y; 100 and above name the free-figure vertex at
        /// index code minus 100.
        /// </summary>
        private int TrimmingLineMoveMode;
        /// <summary>
        /// Used as a one-shot delay: the Tick handler stops it first.
        /// </summary>
        private Timer T_Review;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Adding the control to the container ties its disposal to the container's; the Paint and
        /// mouse handlers are wired here.
        /// </summary>
        public CMultiPicture(System.ComponentModel.IContainer container) {
            InitializeComponent();
            container.Add(this);

            // 描画イベントハンドラ
            Paint += PB_MainPicture_Paint;
            MouseDown += PB_MainPicture_MouseDown;
            MouseMove += PB_MainPicture_MouseMove;
            MouseUp += PB_MainPicture_MouseUp;
            MouseDoubleClick += PB_MainPicture_MouseDoubleClick;
        }

        /// <summary>
        /// Resets the canvas, the selection and the picture list, and restarts IDs at 1.
        /// TextObjectList is not cleared here.
        /// </summary>
        public void Init(IMultiPicture _MainForm, Size _ViewSize, int _ViewBackColor) {
            MultiPictureInterfase = _MainForm;
            ViewSize = _ViewSize;
            ViewDIBBackColor = _ViewBackColor;

            ViewData = new CViewData(ViewSize);
            PictureMoveInit(ViewData);

            ClearCatchPicture();
            PictureList.Clear();
            NextPictureID = 1;
            Review();
        }

        /// <summary>
        /// Keeps the pictures and the selection and rebuilds only the canvas at the new size.
        /// </summary>
        public void ViewSizeChange(Size _ViewSize) {
            ViewSize = _ViewSize;
            ViewData = new CViewData(ViewSize);
            PictureMoveInit(ViewData);
            Review();
        }

        public Size GetViewSize() {
            return ViewData.GetSize();
        }

        public void ClearCatchPicture() {
            CatchPicture = null;
            ClearPictureObjects();
        }

        /// <summary>
        /// Rebuilds the overlay list from scratch: the selection frame and trimming line of
        /// CatchPicture first, then every text object. Passing false lets callers such as
        /// CatchPictureChg repaint later themselves.
        /// </summary>
        public void UpdatePictureObject(bool ReqRefresh) {
            ClearPictureObjects();
            if (CatchPicture != null) {
                AddPictureObject(CatchPicture.SelectPicture);
                AddPictureObject(CatchPicture.TrimmingLine);
            }
            AddPictureObject(TextObjectList);
            if (ReqRefresh) {
                Refresh();
            }
        }

        /// <summary>
        /// After CSave.OpenFile loads into this control, NextPictureID is recomputed from the
        /// loaded PictureList so that new pictures get fresh IDs.
        /// </summary>
        public void OpenFile(string FileName) {
            ClearCatchPicture();
            CSave.OpenFile(this, FileName);
            NextPictureID = CPictureData.GetNextPictureID(PictureList);
            ViewData = new CViewData(ViewSize);
            PictureMoveInit(ViewData);
            Review();
        }

        /// <summary>
        /// Same loading steps as OpenFile, but without PictureMoveInit and Review; the caller has
        /// to render afterwards.
        /// </summary>
        public void PreOpenFile(string FileName) {
            ClearCatchPicture();
            CSave.OpenFile(this, FileName);
            NextPictureID = CPictureData.GetNextPictureID(PictureList);
            ViewData = new CViewData(ViewSize);
        }

        public void AddPicture() {
            var fileDialog = new OpenFileDialog() {
                Filter =
                "Image Files(*.BMP;*.JPG;*.JPEG;*.GIF;*.TIF)|*.BMP;*.JPG;*.JPEG;*.GIF;*.TIF|All files (*.*)|*.*"
            };

            if (fileDialog.ShowDialog() == DialogResult.OK) {
                AddFile(fileDialog.FileName);
                Review();
            }
        }

        /// <summary>
        /// If loading fails, only a message is shown and PictureList and NextPictureID stay as they
        /// were; the host is notified in both cases. No Review happens here, so callers such as
        /// AddPicture render afterwards.
        /// </summary>
        public void AddFile(string AddFileName) {
            ClearCatchPicture();
            try {
                var pictureData = new CPictureData(AddFileName, NextPictureID, ViewData);
                PictureList.Add(pictureData);
                NextPictureID++;
            } catch {
                MessageBox.Show("ファイルを開けません。\n");
            }
            MultiPictureInterfase.ReviewReq();
        }

        /// <summary>
        /// Restarting the timer on every call means the work runs once, 500 ms after the last
        /// request.
        /// </summary>
        public void TimerReviewReq() {
            CFunction.TimerReStart(T_Review, 500);
            InitReq = true;
        }

        /// <summary>
        /// Refresh repaints right away with the current bitmap so overlays follow the mouse. The
        /// costly rebuild is pushed back 200 ms on every call, so a continuous drag does not
        /// re-render on each move.
        /// </summary>
        private void ReqAfterView() {
            Refresh();
            MultiPictureInterfase.ReviewReq();
            CFunction.TimerReStart(T_Review, 200);
        }

        /// <summary>
        /// SetDIB regenerates the selected picture's own image, picking up zoom or trimming
        /// changes, before Review composites it.
        /// </summary>
        private void T_Review_Tick(object sender, EventArgs e) {
            T_Review.Stop();
            if (InitReq) {
                InitReq = false;
                ViewInit(ViewData);
            }
            if (CatchPicture != null) {
                CatchPicture.SetDIB();
            }
            Review();
        }

        /// <summary>
        /// Clearing must come first, because pictures are painted over each other in list order and
        /// the last one ends up on top.
        /// </summary>
        public void Review() {
            ViewData.ClearData((uint)ViewDIBBackColor);
            foreach (var catchPicture in PictureList) {
                catchPicture.SetView(ViewData);
            }
            DIBData = ViewData;
            ChangeStream();

            UpdatePictureObject(true);
            MultiPictureInterfase.ReviewReq();
        }

        public bool GetStringPaintMode() {
            return StringPaintMode;
        }

        public void SetStringPaintMode(bool Flag) {
            StringPaintMode = Flag;
            MultiPictureInterfase.ReviewMenuReq();
        }

        /// <summary>
        /// Position counted from the top, starting at 1: with 3 pictures and the selection at index
        /// 0 this returns 3 - 0 = 3, and the last entry returns 1. It returns 0 when nothing is
        /// selected.
        /// </summary>
        public int GetCatchPictureSequence() {
            if(CatchPicture != null) {
                return PictureList.Count - PictureList.IndexOf(CatchPicture);
            } else return 0;
        }

        public void PictureUp() {
            MoveAct(new Size(0, -1));
        }

        public void PictureLeft() {
            MoveAct(new Size(-1, 0));
        }

        public void PictureDown() {
            MoveAct(new Size(0, 1));
        }

        public void PictureRight() {
            MoveAct(new Size(1, 0));
        }

        /// <summary>
        /// The four arrow methods above nudge the selection by one bitmap pixel; nothing happens
        /// without a selection.
        /// </summary>
        private void MoveAct(Size MoveSize) {
            if (CatchPicture != null) {
                CatchPicture.MoveAct(MoveSize);
                Review();
            }
        }

        /// <summary>
        /// Uses the static ViewSize. Truncation toward zero lets -0.5 become 0, so points less than
        /// one pixel left of or above the edge still pass.
        /// </summary>
        public bool BitMapPointCheck(PointF BitMapPoint) {
            return 0 <= (int)BitMapPoint.X && (int)BitMapPoint.X < ViewSize.Width && 0 <= (int)BitMapPoint.Y && (int)BitMapPoint.Y < ViewSize.Height;
        }

        /// <summary>
        /// Moves by the gap between the view center and the picture center. With a 1920x1080 view,
        /// start (100,100) and size (400,200), the centers are (960,540) and (300,200), so the move
        /// is (660,340).
        /// </summary>
        public void CenterSet() {
            if (CatchPicture != null) {
                float ViewWidth = ViewSize.Width / 2f;
                float ViewHeight = ViewSize.Height / 2f;
                float PictureX = CatchPicture.GetStartPoint().X + CatchPicture.GetSize().X / 2f;
                float PictureY = CatchPicture.GetStartPoint().Y + CatchPicture.GetSize().Y / 2f;
                CatchPicture.MoveAct(new SizeF(ViewWidth - PictureX, ViewHeight - PictureY));
                Review();
            }
        }

        /// <summary>
        /// Needs a selected picture: SizeInc, FullSize and IncAngleAct do not check CatchPicture
        /// for null.
        /// </summary>
        public void SizeInc(int inc) {
            CatchPicture.SizeInc(inc);
            CatchPicture.SetDIB();
            Review();
        }

        internal void FullSize() {
            CatchPicture.FullSize(ViewSize);
            CatchPicture.SetDIB();
            Review();
        }

        public void IncAngleAct(float Inc) {
            CatchPicture.IncAngle(Inc);
            CatchPicture.SetDIB();
            Review();
        }

        /// <summary>
        /// Moves the selection one step toward index 0, which draws it earlier and so further back.
        /// With no selection IndexOf returns -1 and nothing changes.
        /// </summary>
        public void DownSet() {
            int Sequence = PictureList.IndexOf(CatchPicture);
            if (Sequence > 0) {
                PictureList.Remove(CatchPicture);
                PictureList.Insert(Sequence - 1, CatchPicture);
                Review();
            }
        }

        /// <summary>
        /// Moves the selection one step toward the end of the list, which draws it later and so
        /// nearer the front.
        /// </summary>
        public void UpSet() {
            int Sequence = PictureList.IndexOf(CatchPicture);
            if (Sequence < PictureList.Count - 1) {
                PictureList.Remove(CatchPicture);
                PictureList.Insert(Sequence + 1, CatchPicture);
                Review();
            }
        }

        /// <summary>
        /// The outline is reset to the picture bounds only when the type changes, so choosing the
        /// same shape again keeps the user's adjustments. The line color is applied in every case.
        /// </summary>
        public void SetTrimmingLine(OBJECT_TYPE Type)
        {
            if (CatchPicture != null) {
                if (CatchPicture.TrimmingLine.Type != Type) {
                    CatchPicture.TrimmingLine.Type = Type;
                    CatchPicture.TrimmingLine.Point1 = CatchPicture.GetStartPoint();
                    CatchPicture.TrimmingLine.Point2 = CatchPicture.GetEndPoint();
                }
                CatchPicture.TrimmingLine.LabelLineColor = TrimmingLineColor;
                CatchPicture.SetDIB();
                Review();
            }
        }

        /// <summary>
        /// Needs a selected picture. The dialog opens only when the type is not already FREEFIGURE;
        /// on cancel the type is left as it is, but the color and redraw still happen.
        /// </summary>
        public void FreePictureSet()
        {
            if (CatchPicture.TrimmingLine.Type != OBJECT_TYPE.FREEFIGURE) {
                CFreeFigure FreeFigure = new CFreeFigure();
                if (FreeFigure.ShowDialog() == DialogResult.OK) {
                    CatchPicture.TrimmingLine.Type = OBJECT_TYPE.FREEFIGURE;
                    CatchPicture.TrimmingLine.PointList = GetFreePicturePointList(FreeFigure);
                    CatchPicture.TrimmingLine.StartDegree = FreeFigure.StartDegree;
                    CatchPicture.TrimmingLine.Tension = FreeFigure.Tension;
                }
            }
            CatchPicture.TrimmingLine.LabelLineColor = TrimmingLineColor;
            CatchPicture.SetDIB();
            Review();
        }

        /// <summary>
        /// The vertex list is regenerated only if the vertex count or start angle changed, so a
        /// tension-only edit keeps any vertices the user dragged.
        /// </summary>
        public void FreePictureChg() {
            if (F_トリミング_任意図形) {
                CFreeFigure FreeFigure = new CFreeFigure(CatchPicture.TrimmingLine);
                if (FreeFigure.ShowDialog() == DialogResult.OK) {
                    if (CatchPicture.TrimmingLine.PointList.Count != FreeFigure.PointNo || CatchPicture.TrimmingLine.StartDegree != FreeFigure.StartDegree) {
                        CatchPicture.TrimmingLine.Type = OBJECT_TYPE.FREEFIGURE;
                        CatchPicture.TrimmingLine.PointList = GetFreePicturePointList(FreeFigure);
                        CatchPicture.TrimmingLine.StartDegree = FreeFigure.StartDegree;
                    }
                    CatchPicture.TrimmingLine.Tension = FreeFigure.Tension;
                    CatchPicture.TrimmingLine.LabelLineColor = TrimmingLineColor;
                    CatchPicture.SetDIB();
                    Review();
                }
            }
        }

        /// <summary>
        /// Needs a selected picture. After removal the selection and its overlays are cleared.
        /// </summary>
        public void PictureRemove() {
            if (MessageBox.Show(CatchPicture.FileName + "　を壁紙から削除しますか？", "画像削除", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                PictureList.Remove(CatchPicture);
                CatchPicture = null;
                ClearPictureObjects();
                Review();
            }
        }

        /// <summary>
        /// Places PointNo vertices on a circle centered on the selected picture, with a radius of
        /// half its shorter side. Subtracting 90 degrees makes StartDegree 0 put the first vertex
        /// straight up, because screen Y grows downward. Example: 4 points, radius 100 and center
        /// (0,0) give (0,-100), (100,0), (0,100) and (-100,0); with Star set, the odd vertices
        /// shrink to 0.38 of the radius, giving (38,0) and (-38,0).
        /// </summary>
        private List<PointF> GetFreePicturePointList(CFreeFigure FreeFigure)
        {
            List<PointF> PointList = new List<PointF>();
            PointF Center = CatchPicture.GetCenter();
            // Cast to int, so the radius is truncated: a 201x301 picture gives 100.
            int Radius = (int)(Math.Min(CatchPicture.GetSize().X, CatchPicture.GetSize().Y) / 2f);
            double Kaku = Math.PI * 2 / FreeFigure.PointNo;
            double StartDeg = Math.PI * ((FreeFigure.StartDegree - 90)/( 180.0));
            for (int n = 0; n < FreeFigure.PointNo; n++) {
                if (FreeFigure.Star && n % 2 != 0) {
                    PointList.Add(new PointF(Center.X + (float)(Radius * 0.38 * Math.Cos(Kaku * n + StartDeg)),
                                                Center.Y + (float)(Radius * 0.38 * Math.Sin(Kaku * n + StartDeg))));
                }
                else {
                    PointList.Add(new PointF(Center.X + (float)(Radius * Math.Cos(Kaku * n + StartDeg)),
                                                Center.Y + (float)(Radius * Math.Sin(Kaku * n + StartDeg))));
                }
            }
            return PointList;
        }

        /// <summary>
        /// The color is static and shared by all instances; it takes effect in the Review call
        /// below.
        /// </summary>
        public void BackColorSet() {
            ColorDialog Dialog = new ColorDialog();
            if (Dialog.ShowDialog() == DialogResult.OK) {
                ViewDIBBackColor = ColorTranslator.ToWin32(Dialog.Color);
                Review();
            }
        }

        public void Set_F_サイズ制限(bool Check) { F_サイズ制限 = Check; }

        /// <summary>
        /// Each trimming setter below acts only when the flag is set to true; clearing a flag
        /// changes only the field.
        /// </summary>
        public void Set_F_トリミング_OFF(bool Check) {
            F_トリミング_OFF = Check;
            if (F_トリミング_OFF) { SetTrimmingLine(OBJECT_TYPE.NULL); }
        }

        public void Set_F_トリミング_円(bool Check) {
            F_トリミング_円 = Check;
            if (F_トリミング_円) { SetTrimmingLine(OBJECT_TYPE.ELLIPSE); }
        }

        public void Set_F_トリミング_四角(bool Check) {
            F_トリミング_四角 = Check;
            if (F_トリミング_四角) { SetTrimmingLine(OBJECT_TYPE.RECTANGLE); }
        }

        public void Set_F_トリミング_ひし形(bool Check) {
            F_トリミング_ひし形 = Check;
            if (F_トリミング_ひし形) { SetTrimmingLine(OBJECT_TYPE.DIAMOND); }
        }

        public void Set_F_トリミング_八角(bool Check) {
            F_トリミング_八角 = Check;
            if (F_トリミング_八角) { SetTrimmingLine(OBJECT_TYPE.OCTAGON); }
        }

        public void Set_F_トリミング_任意図形(bool Check) {
            F_トリミング_任意図形 = Check;
            if (F_トリミング_任意図形) { FreePictureSet(); }
        }

        /// <summary>
        /// The location is made relative to this control by subtracting Location, and the strict
        /// comparisons ignore the border pixels. Text under the cursor takes priority over the
        /// picture. The zoom factor is 1 - Delta/10000: a Delta of 120 gives 0.988 and -120 gives
        /// 1.012.
        /// </summary>
        public void PB_MainPicture_MouseWheel(object sender, MouseEventArgs e) {
            var posView = new System.Drawing.Point(e.Location.X - this.Location.X, e.Location.Y - this.Location.Y);
            if (0 < posView.X && posView.X < Size.Width && 0 < posView.Y && posView.Y < Size.Height) {
                var BitMapPoint = SrcToBitMap(posView);
                if (BitMapPointCheck(BitMapPoint)) {
                    SelectTextObjectNumber = GetMousePositionText(BitMapPoint, TextObjectList);
                    if (SelectTextObjectNumber >= 0) {
                        TextObjectList[SelectTextObjectNumber].TextZoom(e.Delta);
                        UpdatePictureObject(true);
                        return;
                    }
                    if (CatchPicture != null) {
                        if (e.Delta != 0) {
                            CatchPicture.ZoomAction(1.0f - ((float)e.Delta / 10000f));
                            ReqAfterView();
                        }
                    }
                }
            }
        }

        private void PB_MainPicture_Paint(object sender, PaintEventArgs e) {
            PicturePaint(e.Graphics);
        }

        /// <summary>
        /// The sign of the number is ignored. An ID of 0 clears the selection, and an unknown ID
        /// makes Find return null, which also clears it. Returns true only if the selection
        /// changed; no repaint happens here.
        /// </summary>
        public bool CatchPictureChg(int _CatchPictureNo) {
            int CatchPictureNo = Math.Abs(_CatchPictureNo);
            if (CatchPictureNo > 0) {
                CPictureData newCatchPicture = PictureList.Find(x => x.PictureID == CatchPictureNo);
                if (CatchPicture != newCatchPicture) {
                    CatchPicture = newCatchPicture;
                    UpdatePictureObject(false);
                    return true;
                }
            } else {
                if (CatchPicture != null) {
                    CatchPicture = null;
                    UpdatePictureObject(false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Left click, in order: place text in text mode; otherwise pick text under the cursor;
        /// otherwise check the trimming handles; otherwise select by the pixel's picture ID. Right
        /// click leaves text mode, or else offers to delete the text hit, then selects the picture
        /// under the cursor and moves it to the end of the list, which brings it to the front.
        /// </summary>
        private void PB_MainPicture_MouseDown(object sender, MouseEventArgs e) {
            PointF BitMapPointF = SrcToBitMap(e.Location);
            if (BitMapPointCheck(BitMapPointF)) {
                if (e.Button == MouseButtons.Left) {
                    MouseDownPoint = BitMapPointF;
                    if (StringPaintMode) {
                        CText Text = new CText();
                        if(Text.ShowDialog() == DialogResult.OK) {
                            if (!string.IsNullOrEmpty(Text.TextObject.Name)) {
                                Text.TextObject.Point1 = BitMapPointF;
                                TextObjectList.Add(Text.TextObject);
                                UpdatePictureObject(true);
                                Refresh();
                            }
                        }
                        SetStringPaintMode(false);
                    } else {
                        SelectTextObjectNumber = GetMousePositionText(BitMapPointF, TextObjectList);
                        if (SelectTextObjectNumber >= 0) {
                            CatchPicture = null;
                            UpdatePictureObject(true);
                            MultiPictureInterfase.ReviewReq();
                            return;
                        } else {
                            TrimmingLineMoveMode = CatchPicture != null ? GetMousePosition(BitMapPointF, CatchPicture.TrimmingLine) : 0;
                            if (TrimmingLineMoveMode == 0) {
                                // ViewPictureID is indexed as [x, y].
                                if (CatchPictureChg(ViewData.ViewPictureID[(int)BitMapPointF.X, (int)BitMapPointF.Y])) {
                                    Refresh();
                                    MultiPictureInterfase.ReviewReq();
                                }
                            }
                        }
                    }
                } else if (e.Button == MouseButtons.Right) {
                    if (StringPaintMode) {
                        SetStringPaintMode(false);
                    } else {
                        int SelectObjectNumber = GetMousePositionText(BitMapPointF, TextObjectList);
                        if (SelectObjectNumber >= 0) {
                            CatchPicture = null;
                            if (MessageBox.Show("テキストを削除しますか？", "テキスト削除確認", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                                TextObjectList.RemoveAt(SelectObjectNumber);
                            }
                            UpdatePictureObject(true);
                        }
                        CatchPictureChg(ViewData.ViewPictureID[(int)BitMapPointF.X, (int)BitMapPointF.Y]);
                        if (CatchPicture != null) {
                            PictureList.Remove(CatchPicture);
                            PictureList.Add(CatchPicture);
                        }
                        Review();
                    }
                }
            }
            // Runs whether or not the point was inside the bitmap, to start base-class panning.
            if (fPictureMove && e.Button == MouseButtons.Left) {
                MouseDownBitMapCenter = BitMapCenter;
                MouseDownSrcPoint = e.Location;
                MouseLeftButtonDown = true;
            }
        }

        /// <summary>
        /// The existing text object is handed to the dialog and edited in place; the view is
        /// refreshed only on OK.
        /// </summary>
        private void PB_MainPicture_MouseDoubleClick(object sender, MouseEventArgs e) {
            PointF BitMapPointF = SrcToBitMap(e.Location);
            int Number = GetMousePositionText(BitMapPointF, TextObjectList);
            if (Number >= 0) {
                CText Text = new CText(TextObjectList[Number]);
                if (Text.ShowDialog() == DialogResult.OK) { Refresh(); }
                Text.Dispose();
            }
        }

        /// <summary>
        /// Pans only when Picture_MouseMove handled nothing. Dividing the screen delta by ViewScale
        /// converts it to bitmap units: with ViewScale 2, a 100-pixel drag to the right lowers
        /// BitMapCenter.X by 50.
        /// </summary>
        private void PB_MainPicture_MouseMove(object sender, MouseEventArgs e) {
            PointF BitMapPointF = SrcToBitMap(e.Location);
            if (Picture_MouseMove(e, BitMapPointF)) {
                Refresh();
            } else {
                if (fPictureMove && e.Button == MouseButtons.Left && MouseLeftButtonDown) {
                    BitMapCenter.X = MouseDownBitMapCenter.X + ((MouseDownSrcPoint.X - e.Location.X) / ViewScale);
                    BitMapCenter.Y = MouseDownBitMapCenter.Y + ((MouseDownSrcPoint.Y - e.Location.Y) / ViewScale);
                    Refresh();
                }
            }
        }

        /// <summary>
        /// With no button pressed, only the cursor is set according to what lies under the pointer.
        /// With the left button, it drags the chosen text, a trimming edge, a vertex or the whole
        /// picture, by the step from the previous point. Returns true only for edge and vertex
        /// drags.
        /// </summary>
        public bool Picture_MouseMove(MouseEventArgs e, PointF BitMapPoint) {
            if (StringPaintMode) {
                Cursor = CursorSelectText;
                return false;
            } else {
                if (e.Button == MouseButtons.None) {
                    if (GetMousePositionText(BitMapPoint, TextObjectList) >= 0) {
                        Cursor = CursorSelectText;
                        return false;
                    }
                    if (CatchPicture != null) {
                        int TrimmingLineMoveMode = GetMousePosition(BitMapPoint, CatchPicture.TrimmingLine);
                        switch (TrimmingLineMoveMode) {
                            case 1:
                            case 2:
                                Cursor = CursorTate;
                                return false;
                            case 3:
                            case 4:
                                Cursor = CursorYoko;
                                return false;
                            default:
                                // Hit codes of 100 and above mean a free-figure vertex.
                                if (TrimmingLineMoveMode >= 100) {
                                    Cursor = CursorMaru;
                                    return false;
                                } else {
                                    Cursor = Cursors.Default;
                                }
                                break;
                        }
                    }
                } else if (e.Button == MouseButtons.Left) {
                    if (SelectTextObjectNumber >= 0) {
                        // Incremental move: MouseDownPoint is advanced after each step below.
                        TextObjectList[SelectTextObjectNumber].Point1.X += BitMapPoint.X - MouseDownPoint.X;
                        TextObjectList[SelectTextObjectNumber].Point1.Y += BitMapPoint.Y - MouseDownPoint.Y;
                        UpdatePictureObject(true);
                    }
                    else if (CatchPicture != null) {
                        // When the size limit is on, the point is clamped before any edge or
                        // picture move.
                        if (F_サイズ制限) { BitMapPoint = CatchPicture.LimitByTrimmingLine(TrimmingLineMoveMode, BitMapPoint); }
                        if (TrimmingLineMoveMode >= 1 && TrimmingLineMoveMode <= 4) {
                            switch (TrimmingLineMoveMode) {
                                case 1: CatchPicture.TrimmingLine.Point1 = new PointF(BitMapPoint.X, CatchPicture.TrimmingLine.Point1.Y); break;
                                case 2: CatchPicture.TrimmingLine.Point2 = new PointF(BitMapPoint.X, CatchPicture.TrimmingLine.Point2.Y); break;
                                case 3: CatchPicture.TrimmingLine.Point1 = new PointF(CatchPicture.TrimmingLine.Point1.X, BitMapPoint.Y); break;
                                default: CatchPicture.TrimmingLine.Point2 = new PointF(CatchPicture.TrimmingLine.Point2.X, BitMapPoint.Y); break;
                            }
                            ReqAfterView();
                            return true;
                        } else if (TrimmingLineMoveMode >= 100) {
                            // If the vertex index is out of range, the code falls through and
                            // moves the whole picture instead.
                            int Number = TrimmingLineMoveMode - 100;
                            if (Number < CatchPicture.TrimmingLine.PointList.Count) {
                                if (F_サイズ制限) {BitMapPoint = CatchPicture.LimitByPicture(BitMapPoint);}
                                CatchPicture.TrimmingLine.PointList[Number] = new PointF(BitMapPoint.X, BitMapPoint.Y);
                                ReqAfterView();
                                return true;
                            }
                        }
                        // No handle was hit, so the whole picture follows the mouse.
                        CatchPicture.MoveAct(new SizeF(BitMapPoint.X - MouseDownPoint.X, BitMapPoint.Y - MouseDownPoint.Y));
                        ReqAfterView();
                    }
                }
                // Saves the current point so that the next move computes only its own step.
                MouseDownPoint = BitMapPoint;
                Cursor = Cursors.Default;
                return false;
            }
        }

        /// <summary>
        /// Ends both panning and text dragging.
        /// </summary>
        private void PB_MainPicture_MouseUp(object sender, MouseEventArgs e) {
            MouseLeftButtonDown = false;
            SelectTextObjectNumber = -1;
        }

        public Image GetViewImage() {
            // 表示中の画像とは別に作る(呼び出し側が破棄する)
            Image ViewImage;
            // The copy breaks the link to the stream so the returned bitmap can be drawn on and
            // disposed on its own.
            using (Image SrcImage = Image.FromStream(ViewData.GetBitMapDataAll())) { ViewImage = new Bitmap(SrcImage); }
            using (Graphics g = Graphics.FromImage(ViewImage)) {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Only the text objects are drawn, so the selection frame and trimming line are
                // left out of the exported image.
                RealViewObject(g, TextObjectList);
            }
            return ViewImage;
        }

        // ********************* 　イニシャライザ　********************* 
        protected override void Dispose(bool disposing) {
            // Disposing components also disposes T_Review, which was created inside it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.T_Review = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // T_Review
            // 
            this.T_Review.Tick += new System.EventHandler(this.T_Review_Tick);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
