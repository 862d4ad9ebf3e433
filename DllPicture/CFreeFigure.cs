/*
 * Modal dialog that edits the four settings of a free-figure trimming shape: point count, star
 * form, start angle and curve tension. Its public fields hold the values. The constructors fill
 * them, from defaults or from an existing CPictureObject, and push them into the controls through
 * ViewSet. Only the OK handler copies the controls back, so after Cancel the fields still hold the
 * starting values.
 */
namespace DllPicture
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 任意図形トリミングの設定ダイアログです(点の数・星形・開始角度・曲線の張り)。
    /// </summary>
    public class CFreeFigure : Form
    {
        public int PointNo = 8;             // 点の数
        public bool Star;                   // 星形(奇数番目の点を内側に置く)
        public int StartDegree;             // 開始角度
        public float Tension = 0.5f;        // 曲線の張り
        private NumericUpDown NUD_PointNo;
        private CheckBox CB_Star;
        private NumericUpDown NUD_StartDegree;
        private NumericUpDown NUD_Tension;
        private Button B_OK;
        private Button B_Cancel;

        public CFreeFigure()
        {
            this.InitializeComponent();
            this.ViewSet();
        }

        // 今のトリミング図形から値を入れる
        public CFreeFigure(CPictureObject TrimmingLine)
        {
            this.InitializeComponent();
            // Star form is inferred from the shape. The points are averaged to a centroid, and the
            // figure counts as a star when the second point is closer than 0.7 times the first
            // point's distance. Example: first point 100 away, second 60 away, 60 < 70, so Star is
            // true. With fewer than two points Star stays false.
            this.PointNo = TrimmingLine.PointList.Count;
            this.StartDegree = TrimmingLine.StartDegree;
            this.Tension = TrimmingLine.Tension;
            if (this.PointNo >= 2)
            {
                // 重心から2点目が1点目より十分近ければ星形
                PointF Center = new PointF();
                foreach (PointF Point in TrimmingLine.PointList)
                {
                    Center.X += Point.X / this.PointNo;
                    Center.Y += Point.Y / this.PointNo;
                }
                this.Star = Distance(TrimmingLine.PointList[1], Center) < Distance(TrimmingLine.PointList[0], Center) * 0.7;
            }
            this.ViewSet();
        }

        private static double Distance(PointF P1, PointF P2)
        {
            return Math.Sqrt((P1.X - P2.X) * (P1.X - P2.X) + (P1.Y - P2.Y) * (P1.Y - P2.Y));
        }

        private void ViewSet()
        {
            // Values are clamped into each control's range before assignment, since an
            // out-of-range Value throws; a figure of 2 points shows as 3, and a tension of 2.5
            // shows as 2.
            this.NUD_PointNo.Value = Math.Max(this.NUD_PointNo.Minimum, Math.Min(this.NUD_PointNo.Maximum, this.PointNo));
            this.CB_Star.Checked = this.Star;
            this.NUD_StartDegree.Value = Math.Max(this.NUD_StartDegree.Minimum, Math.Min(this.NUD_StartDegree.Maximum, this.StartDegree));
            this.NUD_Tension.Value = Math.Max(this.NUD_Tension.Minimum, Math.Min(this.NUD_Tension.Maximum, (decimal)this.Tension));
        }

        private void B_OK_Click(object sender, EventArgs e)
        {
            // Copies the control values into the fields when OK is pressed; the caller reads them
            // after ShowDialog returns OK.
            this.PointNo = (int)this.NUD_PointNo.Value;
            this.Star = this.CB_Star.Checked;
            this.StartDegree = (int)this.NUD_StartDegree.Value;
            this.Tension = (float)this.NUD_Tension.Value;
        }

        private void InitializeComponent()
        {
            this.NUD_PointNo = new NumericUpDown() { Location = new Point(80, 10), Size = new Size(60, 19), Minimum = 3, Maximum = 64, TabIndex = 0 };
            this.CB_Star = new CheckBox() { Location = new Point(80, 36), Size = new Size(60, 16), Text = "星形", TabIndex = 1 };
            this.NUD_StartDegree = new NumericUpDown() { Location = new Point(80, 60), Size = new Size(60, 19), Minimum = -360, Maximum = 360, TabIndex = 2 };
            this.NUD_Tension = new NumericUpDown() { Location = new Point(80, 88), Size = new Size(60, 19), Minimum = 0, Maximum = 2, DecimalPlaces = 1, Increment = 0.1m, TabIndex = 3 };
            this.B_OK = new Button() { Location = new Point(160, 8), Size = new Size(75, 23), Text = "OK", DialogResult = DialogResult.OK, TabIndex = 4 };
            this.B_Cancel = new Button() { Location = new Point(160, 37), Size = new Size(75, 23), Text = "キャンセル", DialogResult = DialogResult.Cancel, TabIndex = 5 };
            this.B_OK.Click += new EventHandler(this.B_OK_Click);
            base.SuspendLayout();
            base.Controls.Add(new Label() { Location = new Point(12, 12), AutoSize = true, Text = "点の数" });
            base.Controls.Add(new Label() { Location = new Point(12, 62), AutoSize = true, Text = "開始角度" });
            base.Controls.Add(new Label() { Location = new Point(12, 90), AutoSize = true, Text = "曲線の張り" });
            base.Controls.AddRange(new Control[] { this.NUD_PointNo, this.CB_Star, this.NUD_StartDegree, this.NUD_Tension, this.B_OK, this.B_Cancel });
            base.AcceptButton = this.B_OK;
            base.CancelButton = this.B_Cancel;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(247, 125);
            base.ControlBox = false;
            base.Name = "CFreeFigure";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "任意図形";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
