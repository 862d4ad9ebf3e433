/*
 * Dialog that creates or edits one text object: the parameterless constructor starts a LABEL from
 * the shared static UserFont, the other takes an existing object. CText_Load copies the object's
 * fields into the controls, and B_OK_Click copies them back and also stores them in UserFont, so
 * the next new text starts with the last accepted settings.
 */
namespace DllPicture
{
    using DllShare;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class CText : Form
    {
        internal CPictureObject TextObject;
        private TextBox TB_挿入文字;
        private Label label1;
        private CFontSelectBox CB_Font;
        private Label label2;
        private TextBox TB_Size;
        private Label label3;
        private Label label4;
        private PictureBox PB_文字色;
        private Button B_文字色編集;
        private Button B_縁色編集;
        private PictureBox PB_縁色;
        private CheckBox CB_縁取り;
        private CheckBox CB_縦書き;
        private Button B_OK;
        private Button B_cancel;
        private CheckBox CB_複数行;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shared by every CText: new texts take their defaults from it, and each OK overwrites it.
        /// </summary>
        public static CUserFont UserFont = CUserFont.GetDufaultFont(20);

        public CText()
        {
            this.InitializeComponent();
            this.TextObject = new CPictureObject
            {
                Type = OBJECT_TYPE.LABEL,
                LabelFontName = UserFont.Name,
                LabelSize = UserFont.Size,
                LabelLineColor = ColorTranslator.ToWin32(UserFont.TextColor),
                LabelBkColor = ColorTranslator.ToWin32(UserFont.EdgeColor),
                LabelBordering = UserFont.Bordering,
                LabelVertical = UserFont.Vertical
            };
        }

        public CText(CPictureObject _TextObject)
        {
            this.InitializeComponent();
            this.TextObject = _TextObject;
            // Setting Checked here raises CB_複数行_CheckedChanged, which makes the text box
            // multi-line; a LABEL's box is made single-line later in CText_Load.
            if (this.TextObject.Type == OBJECT_TYPE.TEXT)
            {
                this.CB_複数行.Checked = true;
            }
        }

        /// <summary>
        /// Runs before the dialog closes, because B_OK carries DialogResult.OK; colours are stored
        /// as Win32 values through ColorTranslator.ToWin32.
        /// </summary>
        private void B_OK_Click(object sender, EventArgs e)
        {
            this.TextObject.Name = this.TB_挿入文字.Text;
            this.TextObject.LabelFontName = this.CB_Font.Text;
            this.TextObject.LabelSize = CFunction.ObjectToInt(this.TB_Size.Text);
            this.TextObject.LabelLineColor = ColorTranslator.ToWin32(this.PB_文字色.BackColor);
            this.TextObject.LabelBkColor = ColorTranslator.ToWin32(this.PB_縁色.BackColor);
            this.TextObject.LabelBordering = this.CB_縁取り.Checked;
            this.TextObject.LabelVertical = this.CB_縦書き.Checked;
            UserFont.Name = this.TextObject.LabelFontName;
            UserFont.Size = this.TextObject.LabelSize;
            UserFont.TextColor = this.PB_文字色.BackColor;
            UserFont.EdgeColor = this.PB_縁色.BackColor;
            UserFont.Bordering = this.TextObject.LabelBordering;
            UserFont.Vertical = this.TextObject.LabelVertical;
        }

        /// <summary>
        /// The chosen colour lives only in the swatch's BackColor until OK reads it back.
        /// </summary>
        private void B_文字色編集_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.PB_文字色.BackColor = dialog.Color;
            }
        }

        private void B_縁色編集_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.PB_縁色.BackColor = dialog.Color;
            }
        }

        private void CText_Load(object sender, EventArgs e)
        {
            if (this.TextObject.Type == OBJECT_TYPE.LABEL)
            {
                this.TB_挿入文字.Multiline = false;
            }
            this.TB_挿入文字.Text = this.TextObject.Name;
            this.CB_Font.Text = this.TextObject.LabelFontName;
            this.TB_Size.Text = CFunction.ObjectToString(this.TextObject.LabelSize);
            this.PB_文字色.BackColor = ColorTranslator.FromWin32(this.TextObject.LabelLineColor);
            this.PB_縁色.BackColor = ColorTranslator.FromWin32(this.TextObject.LabelBkColor);
            this.CB_縁取り.Checked = this.TextObject.LabelBordering;
            this.CB_縦書き.Checked = this.TextObject.LabelVertical;
        }

        /// <summary>
        /// Changes the object's Type at once, not at OK, so the change remains even if the dialog
        /// is cancelled.
        /// </summary>
        private void CB_複数行_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CB_複数行.Checked)
            {
                this.TextObject.Type = OBJECT_TYPE.TEXT;
                this.TB_挿入文字.Multiline = true;
            }
            else
            {
                this.TextObject.Type = OBJECT_TYPE.LABEL;
                this.TB_挿入文字.Multiline = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TB_挿入文字 = new TextBox();
            this.label1 = new Label();
            this.CB_Font = new CFontSelectBox();
            this.label2 = new Label();
            this.TB_Size = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.PB_文字色 = new PictureBox();
            this.B_文字色編集 = new Button();
            this.B_縁色編集 = new Button();
            this.PB_縁色 = new PictureBox();
            this.CB_縁取り = new CheckBox();
            this.CB_縦書き = new CheckBox();
            this.B_OK = new Button();
            this.B_cancel = new Button();
            this.CB_複数行 = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)this.PB_文字色).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PB_縁色).BeginInit();
            base.SuspendLayout();
            this.TB_挿入文字.Location = new Point(12, 24);
            this.TB_挿入文字.Multiline = true;
            this.TB_挿入文字.Name = "TB_挿入文字";
            this.TB_挿入文字.ScrollBars = ScrollBars.Vertical;
            this.TB_挿入文字.Size = new Size(187, 32);
            this.TB_挿入文字.TabIndex = 0;
            this.TB_挿入文字.WordWrap = false;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "挿入テキスト";
            this.CB_Font.FormattingEnabled = true;
            this.CB_Font.Location = new Point(12, 81);
            this.CB_Font.Name = "CB_Font";
            this.CB_Font.Size = new Size(187, 20);
            this.CB_Font.TabIndex = 3;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 66);
            this.label2.Name = "label2";
            this.label2.Size = new Size(38, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "フォント";
            this.TB_Size.Location = new Point(205, 81);
            this.TB_Size.Name = "TB_Size";
            this.TB_Size.Size = new Size(32, 19);
            this.TB_Size.TabIndex = 5;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(203, 66);
            this.label3.Name = "label3";
            this.label3.Size = new Size(34, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "サイズ";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 113);
            this.label4.Name = "label4";
            this.label4.Size = new Size(41, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "文字色";
            this.PB_文字色.BorderStyle = BorderStyle.Fixed3D;
            this.PB_文字色.Location = new Point(14, 128);
            this.PB_文字色.Name = "PB_文字色";
            this.PB_文字色.Size = new Size(25, 23);
            this.PB_文字色.TabIndex = 8;
            this.PB_文字色.TabStop = false;
            this.B_文字色編集.Location = new Point(45, 128);
            this.B_文字色編集.Name = "B_文字色編集";
            this.B_文字色編集.Size = new Size(38, 23);
            this.B_文字色編集.TabIndex = 9;
            this.B_文字色編集.Text = "編集";
            this.B_文字色編集.UseVisualStyleBackColor = true;
            this.B_文字色編集.Click += new EventHandler(this.B_文字色編集_Click);
            this.B_縁色編集.Location = new Point(147, 128);
            this.B_縁色編集.Name = "B_縁色編集";
            this.B_縁色編集.Size = new Size(38, 23);
            this.B_縁色編集.TabIndex = 12;
            this.B_縁色編集.Text = "編集";
            this.B_縁色編集.UseVisualStyleBackColor = true;
            this.B_縁色編集.Click += new EventHandler(this.B_縁色編集_Click);
            this.PB_縁色.BorderStyle = BorderStyle.Fixed3D;
            this.PB_縁色.Location = new Point(116, 128);
            this.PB_縁色.Name = "PB_縁色";
            this.PB_縁色.Size = new Size(25, 23);
            this.PB_縁色.TabIndex = 11;
            this.PB_縁色.TabStop = false;
            this.CB_縁取り.AutoSize = true;
            this.CB_縁取り.Location = new Point(98, 112);
            this.CB_縁取り.Name = "CB_縁取り";
            this.CB_縁取り.Size = new Size(56, 16);
            this.CB_縁取り.TabIndex = 13;
            this.CB_縁取り.Text = "縁取り";
            this.CB_縁取り.UseVisualStyleBackColor = true;
            this.CB_縦書き.AutoSize = true;
            this.CB_縦書き.Location = new Point(205, 132);
            this.CB_縦書き.Name = "CB_縦書き";
            this.CB_縦書き.Size = new Size(57, 16);
            this.CB_縦書き.TabIndex = 14;
            this.CB_縦書き.Text = "縦書き";
            this.CB_縦書き.UseVisualStyleBackColor = true;
            this.B_OK.DialogResult = DialogResult.OK;
            this.B_OK.Location = new Point(224, 4);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new Size(75, 23);
            this.B_OK.TabIndex = 15;
            this.B_OK.Text = "OK";
            this.B_OK.UseVisualStyleBackColor = true;
            this.B_OK.Click += new EventHandler(this.B_OK_Click);
            this.B_cancel.DialogResult = DialogResult.Cancel;
            this.B_cancel.Location = new Point(224, 33);
            this.B_cancel.Name = "B_cancel";
            this.B_cancel.Size = new Size(75, 23);
            this.B_cancel.TabIndex = 15;
            this.B_cancel.Text = "キャンセル";
            this.B_cancel.UseVisualStyleBackColor = true;
            this.CB_複数行.AutoSize = true;
            this.CB_複数行.Location = new Point(139, 8);
            this.CB_複数行.Name = "CB_複数行";
            this.CB_複数行.Size = new Size(60, 16);
            this.CB_複数行.TabIndex = 16;
            this.CB_複数行.Text = "複数行";
            this.CB_複数行.UseVisualStyleBackColor = true;
            this.CB_複数行.CheckedChanged += new EventHandler(this.CB_複数行_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(311, 162);
            base.ControlBox = false;
            base.Controls.Add(this.CB_複数行);
            base.Controls.Add(this.B_cancel);
            base.Controls.Add(this.B_OK);
            base.Controls.Add(this.CB_縦書き);
            base.Controls.Add(this.CB_縁取り);
            base.Controls.Add(this.B_縁色編集);
            base.Controls.Add(this.PB_縁色);
            base.Controls.Add(this.B_文字色編集);
            base.Controls.Add(this.PB_文字色);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.TB_Size);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.CB_Font);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.TB_挿入文字);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Name = "CText";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "テキスト追加/編集";
            base.Load += new EventHandler(this.CText_Load);
            ((System.ComponentModel.ISupportInitialize)this.PB_文字色).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PB_縁色).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
