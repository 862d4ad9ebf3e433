namespace DllPicture
{
    public partial class CCatchPictureButtonView
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.GB_Button = new System.Windows.Forms.GroupBox();
            this.B_中央に配置 = new System.Windows.Forms.Button();
            this.B_右回転1 = new System.Windows.Forms.Button();
            this.B_左回転1 = new System.Windows.Forms.Button();
            this.TB_回転角度 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.B_左回転10 = new System.Windows.Forms.Button();
            this.B_右回転10 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RB_トリミング_OFF = new System.Windows.Forms.RadioButton();
            this.CB_サイズ制限 = new System.Windows.Forms.CheckBox();
            this.B_任意図形変更 = new System.Windows.Forms.Button();
            this.RB_トリミング_八角 = new System.Windows.Forms.RadioButton();
            this.RB_トリミング_円 = new System.Windows.Forms.RadioButton();
            this.RB_トリミング_ひし形 = new System.Windows.Forms.RadioButton();
            this.RB_トリミング_任意図形 = new System.Windows.Forms.RadioButton();
            this.RB_トリミング_四角 = new System.Windows.Forms.RadioButton();
            this.B_画像削除 = new System.Windows.Forms.Button();
            this.B_サイズ大 = new System.Windows.Forms.Button();
            this.B_配置順序上 = new System.Windows.Forms.Button();
            this.B_配置順序下 = new System.Windows.Forms.Button();
            this.B_移動右 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.B_移動左 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.B_移動下 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.B_移動上 = new System.Windows.Forms.Button();
            this.B_サイズ小 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TB_中心Y = new System.Windows.Forms.TextBox();
            this.TB_サイズY = new System.Windows.Forms.TextBox();
            this.TB_右下Y = new System.Windows.Forms.TextBox();
            this.L_FileName = new System.Windows.Forms.Label();
            this.TB_サイズX = new System.Windows.Forms.TextBox();
            this.TB_中心X = new System.Windows.Forms.TextBox();
            this.TB_配置順序 = new System.Windows.Forms.TextBox();
            this.TB_右下X = new System.Windows.Forms.TextBox();
            this.TB_左上Y = new System.Windows.Forms.TextBox();
            this.TB_左上X = new System.Windows.Forms.TextBox();
            this.B_FullSize = new System.Windows.Forms.Button();
            this.GB_Button.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // GB_Button
            // 
            this.GB_Button.Controls.Add(this.B_FullSize);
            this.GB_Button.Controls.Add(this.B_中央に配置);
            this.GB_Button.Controls.Add(this.B_右回転1);
            this.GB_Button.Controls.Add(this.B_左回転1);
            this.GB_Button.Controls.Add(this.TB_回転角度);
            this.GB_Button.Controls.Add(this.label5);
            this.GB_Button.Controls.Add(this.B_左回転10);
            this.GB_Button.Controls.Add(this.B_右回転10);
            this.GB_Button.Controls.Add(this.groupBox2);
            this.GB_Button.Controls.Add(this.B_画像削除);
            this.GB_Button.Controls.Add(this.B_サイズ大);
            this.GB_Button.Controls.Add(this.B_配置順序上);
            this.GB_Button.Controls.Add(this.B_配置順序下);
            this.GB_Button.Controls.Add(this.B_移動右);
            this.GB_Button.Controls.Add(this.label3);
            this.GB_Button.Controls.Add(this.B_移動左);
            this.GB_Button.Controls.Add(this.label4);
            this.GB_Button.Controls.Add(this.B_移動下);
            this.GB_Button.Controls.Add(this.label7);
            this.GB_Button.Controls.Add(this.label2);
            this.GB_Button.Controls.Add(this.B_移動上);
            this.GB_Button.Controls.Add(this.B_サイズ小);
            this.GB_Button.Controls.Add(this.label1);
            this.GB_Button.Controls.Add(this.TB_中心Y);
            this.GB_Button.Controls.Add(this.TB_サイズY);
            this.GB_Button.Controls.Add(this.TB_右下Y);
            this.GB_Button.Controls.Add(this.L_FileName);
            this.GB_Button.Controls.Add(this.TB_サイズX);
            this.GB_Button.Controls.Add(this.TB_中心X);
            this.GB_Button.Controls.Add(this.TB_配置順序);
            this.GB_Button.Controls.Add(this.TB_右下X);
            this.GB_Button.Controls.Add(this.TB_左上Y);
            this.GB_Button.Controls.Add(this.TB_左上X);
            this.GB_Button.Location = new System.Drawing.Point(3, 3);
            this.GB_Button.Name = "GB_Button";
            this.GB_Button.Size = new System.Drawing.Size(225, 459);
            this.GB_Button.TabIndex = 6;
            this.GB_Button.TabStop = false;
            this.GB_Button.Text = "選択画像";
            // 
            // B_中央に配置
            // 
            this.B_中央に配置.Location = new System.Drawing.Point(123, 136);
            this.B_中央に配置.Name = "B_中央に配置";
            this.B_中央に配置.Size = new System.Drawing.Size(71, 23);
            this.B_中央に配置.TabIndex = 23;
            this.B_中央に配置.Text = "中央に配置";
            this.B_中央に配置.UseVisualStyleBackColor = true;
            this.B_中央に配置.Click += new System.EventHandler(this.B_中央に配置_Click);
            // 
            // B_右回転1
            // 
            this.B_右回転1.Location = new System.Drawing.Point(145, 212);
            this.B_右回転1.Name = "B_右回転1";
            this.B_右回転1.Size = new System.Drawing.Size(34, 23);
            this.B_右回転1.TabIndex = 9;
            this.B_右回転1.Text = "+1";
            this.B_右回転1.UseVisualStyleBackColor = true;
            this.B_右回転1.Click += new System.EventHandler(this.B_右回転1_Click);
            // 
            // B_左回転1
            // 
            this.B_左回転1.Location = new System.Drawing.Point(105, 212);
            this.B_左回転1.Name = "B_左回転1";
            this.B_左回転1.Size = new System.Drawing.Size(34, 23);
            this.B_左回転1.TabIndex = 8;
            this.B_左回転1.Text = "-1";
            this.B_左回転1.UseVisualStyleBackColor = true;
            this.B_左回転1.Click += new System.EventHandler(this.B_左回転1_Click);
            // 
            // TB_回転角度
            // 
            this.TB_回転角度.Location = new System.Drawing.Point(6, 212);
            this.TB_回転角度.Name = "TB_回転角度";
            this.TB_回転角度.ReadOnly = true;
            this.TB_回転角度.Size = new System.Drawing.Size(53, 19);
            this.TB_回転角度.TabIndex = 22;
            this.TB_回転角度.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 197);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "回転角度";
            // 
            // B_左回転10
            // 
            this.B_左回転10.Location = new System.Drawing.Point(65, 212);
            this.B_左回転10.Name = "B_左回転10";
            this.B_左回転10.Size = new System.Drawing.Size(34, 23);
            this.B_左回転10.TabIndex = 7;
            this.B_左回転10.Text = "-10";
            this.B_左回転10.UseVisualStyleBackColor = true;
            this.B_左回転10.Click += new System.EventHandler(this.B_左回転10_Click);
            // 
            // B_右回転10
            // 
            this.B_右回転10.Location = new System.Drawing.Point(185, 212);
            this.B_右回転10.Name = "B_右回転10";
            this.B_右回転10.Size = new System.Drawing.Size(34, 23);
            this.B_右回転10.TabIndex = 10;
            this.B_右回転10.Text = "+10";
            this.B_右回転10.UseVisualStyleBackColor = true;
            this.B_右回転10.Click += new System.EventHandler(this.B_右回転10_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RB_トリミング_OFF);
            this.groupBox2.Controls.Add(this.CB_サイズ制限);
            this.groupBox2.Controls.Add(this.B_任意図形変更);
            this.groupBox2.Controls.Add(this.RB_トリミング_八角);
            this.groupBox2.Controls.Add(this.RB_トリミング_円);
            this.groupBox2.Controls.Add(this.RB_トリミング_ひし形);
            this.groupBox2.Controls.Add(this.RB_トリミング_任意図形);
            this.groupBox2.Controls.Add(this.RB_トリミング_四角);
            this.groupBox2.Location = new System.Drawing.Point(6, 285);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 138);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "トリミング";
            // 
            // RB_トリミング_OFF
            // 
            this.RB_トリミング_OFF.AutoSize = true;
            this.RB_トリミング_OFF.Location = new System.Drawing.Point(20, 28);
            this.RB_トリミング_OFF.Name = "RB_トリミング_OFF";
            this.RB_トリミング_OFF.Size = new System.Drawing.Size(45, 16);
            this.RB_トリミング_OFF.TabIndex = 14;
            this.RB_トリミング_OFF.TabStop = true;
            this.RB_トリミング_OFF.Text = "OFF";
            this.RB_トリミング_OFF.UseVisualStyleBackColor = true;
            this.RB_トリミング_OFF.CheckedChanged += new System.EventHandler(this.RB_トリミング_OFF_CheckedChanged);
            // 
            // CB_サイズ制限
            // 
            this.CB_サイズ制限.AutoSize = true;
            this.CB_サイズ制限.Location = new System.Drawing.Point(117, 9);
            this.CB_サイズ制限.Name = "CB_サイズ制限";
            this.CB_サイズ制限.Size = new System.Drawing.Size(77, 16);
            this.CB_サイズ制限.TabIndex = 13;
            this.CB_サイズ制限.Text = "サイズ制限";
            this.CB_サイズ制限.UseVisualStyleBackColor = true;
            this.CB_サイズ制限.CheckedChanged += new System.EventHandler(this.CB_サイズ制限_CheckedChanged);
            // 
            // B_任意図形変更
            // 
            this.B_任意図形変更.Location = new System.Drawing.Point(102, 102);
            this.B_任意図形変更.Name = "B_任意図形変更";
            this.B_任意図形変更.Size = new System.Drawing.Size(40, 23);
            this.B_任意図形変更.TabIndex = 20;
            this.B_任意図形変更.Text = "変更";
            this.B_任意図形変更.UseVisualStyleBackColor = true;
            this.B_任意図形変更.Click += new System.EventHandler(this.B_任意図形変更_Click);
            // 
            // RB_トリミング_八角
            // 
            this.RB_トリミング_八角.AutoSize = true;
            this.RB_トリミング_八角.Location = new System.Drawing.Point(95, 72);
            this.RB_トリミング_八角.Name = "RB_トリミング_八角";
            this.RB_トリミング_八角.Size = new System.Drawing.Size(47, 16);
            this.RB_トリミング_八角.TabIndex = 18;
            this.RB_トリミング_八角.TabStop = true;
            this.RB_トリミング_八角.Text = "八角";
            this.RB_トリミング_八角.UseVisualStyleBackColor = true;
            this.RB_トリミング_八角.CheckedChanged += new System.EventHandler(this.RB_トリミング_八角_CheckedChanged);
            // 
            // RB_トリミング_円
            // 
            this.RB_トリミング_円.AutoSize = true;
            this.RB_トリミング_円.Location = new System.Drawing.Point(20, 50);
            this.RB_トリミング_円.Name = "RB_トリミング_円";
            this.RB_トリミング_円.Size = new System.Drawing.Size(35, 16);
            this.RB_トリミング_円.TabIndex = 15;
            this.RB_トリミング_円.TabStop = true;
            this.RB_トリミング_円.Text = "円";
            this.RB_トリミング_円.UseVisualStyleBackColor = true;
            this.RB_トリミング_円.CheckedChanged += new System.EventHandler(this.RB_トリミング_円_CheckedChanged);
            // 
            // RB_トリミング_ひし形
            // 
            this.RB_トリミング_ひし形.AutoSize = true;
            this.RB_トリミング_ひし形.Location = new System.Drawing.Point(20, 72);
            this.RB_トリミング_ひし形.Name = "RB_トリミング_ひし形";
            this.RB_トリミング_ひし形.Size = new System.Drawing.Size(54, 16);
            this.RB_トリミング_ひし形.TabIndex = 17;
            this.RB_トリミング_ひし形.TabStop = true;
            this.RB_トリミング_ひし形.Text = "ひし形";
            this.RB_トリミング_ひし形.UseVisualStyleBackColor = true;
            this.RB_トリミング_ひし形.CheckedChanged += new System.EventHandler(this.RB_トリミング_ひし形_CheckedChanged);
            // 
            // RB_トリミング_任意図形
            // 
            this.RB_トリミング_任意図形.AutoSize = true;
            this.RB_トリミング_任意図形.Location = new System.Drawing.Point(20, 105);
            this.RB_トリミング_任意図形.Name = "RB_トリミング_任意図形";
            this.RB_トリミング_任意図形.Size = new System.Drawing.Size(71, 16);
            this.RB_トリミング_任意図形.TabIndex = 19;
            this.RB_トリミング_任意図形.TabStop = true;
            this.RB_トリミング_任意図形.Text = "任意図形";
            this.RB_トリミング_任意図形.UseVisualStyleBackColor = true;
            this.RB_トリミング_任意図形.CheckedChanged += new System.EventHandler(this.RB_トリミング_任意図形_CheckedChanged);
            // 
            // RB_トリミング_四角
            // 
            this.RB_トリミング_四角.AutoSize = true;
            this.RB_トリミング_四角.Location = new System.Drawing.Point(95, 50);
            this.RB_トリミング_四角.Name = "RB_トリミング_四角";
            this.RB_トリミング_四角.Size = new System.Drawing.Size(47, 16);
            this.RB_トリミング_四角.TabIndex = 16;
            this.RB_トリミング_四角.TabStop = true;
            this.RB_トリミング_四角.Text = "四角";
            this.RB_トリミング_四角.UseVisualStyleBackColor = true;
            this.RB_トリミング_四角.CheckedChanged += new System.EventHandler(this.RB_トリミング_四角_CheckedChanged);
            // 
            // B_画像削除
            // 
            this.B_画像削除.Location = new System.Drawing.Point(5, 429);
            this.B_画像削除.Name = "B_画像削除";
            this.B_画像削除.Size = new System.Drawing.Size(75, 23);
            this.B_画像削除.TabIndex = 21;
            this.B_画像削除.Text = "画像削除";
            this.B_画像削除.UseVisualStyleBackColor = true;
            this.B_画像削除.Click += new System.EventHandler(this.B_画像削除_Click);
            // 
            // B_サイズ大
            // 
            this.B_サイズ大.Location = new System.Drawing.Point(152, 173);
            this.B_サイズ大.Name = "B_サイズ大";
            this.B_サイズ大.Size = new System.Drawing.Size(27, 23);
            this.B_サイズ大.TabIndex = 6;
            this.B_サイズ大.Text = "大";
            this.B_サイズ大.UseVisualStyleBackColor = true;
            this.B_サイズ大.Click += new System.EventHandler(this.B_サイズ大_Click);
            // 
            // B_配置順序上
            // 
            this.B_配置順序上.Location = new System.Drawing.Point(98, 256);
            this.B_配置順序上.Name = "B_配置順序上";
            this.B_配置順序上.Size = new System.Drawing.Size(27, 23);
            this.B_配置順序上.TabIndex = 12;
            this.B_配置順序上.Text = "上";
            this.B_配置順序上.UseVisualStyleBackColor = true;
            this.B_配置順序上.Click += new System.EventHandler(this.B_配置順序上_Click);
            // 
            // B_配置順序下
            // 
            this.B_配置順序下.Location = new System.Drawing.Point(65, 256);
            this.B_配置順序下.Name = "B_配置順序下";
            this.B_配置順序下.Size = new System.Drawing.Size(27, 23);
            this.B_配置順序下.TabIndex = 11;
            this.B_配置順序下.Text = "下";
            this.B_配置順序下.UseVisualStyleBackColor = true;
            this.B_配置順序下.Click += new System.EventHandler(this.B_配置順序下_Click);
            // 
            // B_移動右
            // 
            this.B_移動右.Location = new System.Drawing.Point(189, 81);
            this.B_移動右.Name = "B_移動右";
            this.B_移動右.Size = new System.Drawing.Size(27, 23);
            this.B_移動右.TabIndex = 3;
            this.B_移動右.Text = "→";
            this.B_移動右.UseVisualStyleBackColor = true;
            this.B_移動右.Click += new System.EventHandler(this.B_移動右_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 243);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "配置順序";
            // 
            // B_移動左
            // 
            this.B_移動左.Location = new System.Drawing.Point(123, 81);
            this.B_移動左.Name = "B_移動左";
            this.B_移動左.Size = new System.Drawing.Size(27, 23);
            this.B_移動左.TabIndex = 1;
            this.B_移動左.Text = "←";
            this.B_移動左.UseVisualStyleBackColor = true;
            this.B_移動左.Click += new System.EventHandler(this.B_移動左_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "サイズ";
            // 
            // B_移動下
            // 
            this.B_移動下.Location = new System.Drawing.Point(156, 99);
            this.B_移動下.Name = "B_移動下";
            this.B_移動下.Size = new System.Drawing.Size(27, 23);
            this.B_移動下.TabIndex = 4;
            this.B_移動下.Text = "↓";
            this.B_移動下.UseVisualStyleBackColor = true;
            this.B_移動下.Click += new System.EventHandler(this.B_移動下_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 123);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 5;
            this.label7.Text = "中心位置";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "右下位置";
            // 
            // B_移動上
            // 
            this.B_移動上.Location = new System.Drawing.Point(156, 64);
            this.B_移動上.Name = "B_移動上";
            this.B_移動上.Size = new System.Drawing.Size(27, 23);
            this.B_移動上.TabIndex = 2;
            this.B_移動上.Text = "↑";
            this.B_移動上.UseVisualStyleBackColor = true;
            this.B_移動上.Click += new System.EventHandler(this.B_移動上_Click);
            // 
            // B_サイズ小
            // 
            this.B_サイズ小.Location = new System.Drawing.Point(123, 173);
            this.B_サイズ小.Name = "B_サイズ小";
            this.B_サイズ小.Size = new System.Drawing.Size(27, 23);
            this.B_サイズ小.TabIndex = 5;
            this.B_サイズ小.Text = "小";
            this.B_サイズ小.UseVisualStyleBackColor = true;
            this.B_サイズ小.Click += new System.EventHandler(this.B_サイズ小_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "左上位置";
            // 
            // TB_中心Y
            // 
            this.TB_中心Y.Location = new System.Drawing.Point(65, 138);
            this.TB_中心Y.Name = "TB_中心Y";
            this.TB_中心Y.ReadOnly = true;
            this.TB_中心Y.Size = new System.Drawing.Size(51, 19);
            this.TB_中心Y.TabIndex = 4;
            this.TB_中心Y.TabStop = false;
            // 
            // TB_サイズY
            // 
            this.TB_サイズY.Location = new System.Drawing.Point(65, 175);
            this.TB_サイズY.Name = "TB_サイズY";
            this.TB_サイズY.ReadOnly = true;
            this.TB_サイズY.Size = new System.Drawing.Size(51, 19);
            this.TB_サイズY.TabIndex = 4;
            this.TB_サイズY.TabStop = false;
            // 
            // TB_右下Y
            // 
            this.TB_右下Y.Location = new System.Drawing.Point(65, 101);
            this.TB_右下Y.Name = "TB_右下Y";
            this.TB_右下Y.ReadOnly = true;
            this.TB_右下Y.Size = new System.Drawing.Size(51, 19);
            this.TB_右下Y.TabIndex = 4;
            this.TB_右下Y.TabStop = false;
            // 
            // L_FileName
            // 
            this.L_FileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.L_FileName.Location = new System.Drawing.Point(6, 15);
            this.L_FileName.Name = "L_FileName";
            this.L_FileName.Size = new System.Drawing.Size(188, 23);
            this.L_FileName.TabIndex = 1;
            this.L_FileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TB_サイズX
            // 
            this.TB_サイズX.Location = new System.Drawing.Point(8, 175);
            this.TB_サイズX.Name = "TB_サイズX";
            this.TB_サイズX.ReadOnly = true;
            this.TB_サイズX.Size = new System.Drawing.Size(51, 19);
            this.TB_サイズX.TabIndex = 4;
            this.TB_サイズX.TabStop = false;
            // 
            // TB_中心X
            // 
            this.TB_中心X.Location = new System.Drawing.Point(8, 138);
            this.TB_中心X.Name = "TB_中心X";
            this.TB_中心X.ReadOnly = true;
            this.TB_中心X.Size = new System.Drawing.Size(51, 19);
            this.TB_中心X.TabIndex = 4;
            this.TB_中心X.TabStop = false;
            // 
            // TB_配置順序
            // 
            this.TB_配置順序.Location = new System.Drawing.Point(8, 258);
            this.TB_配置順序.Name = "TB_配置順序";
            this.TB_配置順序.ReadOnly = true;
            this.TB_配置順序.Size = new System.Drawing.Size(51, 19);
            this.TB_配置順序.TabIndex = 4;
            this.TB_配置順序.TabStop = false;
            // 
            // TB_右下X
            // 
            this.TB_右下X.Location = new System.Drawing.Point(8, 101);
            this.TB_右下X.Name = "TB_右下X";
            this.TB_右下X.ReadOnly = true;
            this.TB_右下X.Size = new System.Drawing.Size(51, 19);
            this.TB_右下X.TabIndex = 4;
            this.TB_右下X.TabStop = false;
            // 
            // TB_左上Y
            // 
            this.TB_左上Y.Location = new System.Drawing.Point(65, 64);
            this.TB_左上Y.Name = "TB_左上Y";
            this.TB_左上Y.ReadOnly = true;
            this.TB_左上Y.Size = new System.Drawing.Size(51, 19);
            this.TB_左上Y.TabIndex = 2;
            this.TB_左上Y.TabStop = false;
            // 
            // TB_左上X
            // 
            this.TB_左上X.Location = new System.Drawing.Point(8, 64);
            this.TB_左上X.Name = "TB_左上X";
            this.TB_左上X.ReadOnly = true;
            this.TB_左上X.Size = new System.Drawing.Size(51, 19);
            this.TB_左上X.TabIndex = 1;
            this.TB_左上X.TabStop = false;
            // 
            // B_FullSize
            // 
            this.B_FullSize.Location = new System.Drawing.Point(185, 173);
            this.B_FullSize.Name = "B_FullSize";
            this.B_FullSize.Size = new System.Drawing.Size(34, 23);
            this.B_FullSize.TabIndex = 24;
            this.B_FullSize.Text = "Full";
            this.B_FullSize.UseVisualStyleBackColor = true;
            this.B_FullSize.Click += new System.EventHandler(this.B_FullSize_Click);
            // 
            // CCatchPictureButtonView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.GB_Button);
            this.Name = "CCatchPictureButtonView";
            this.Size = new System.Drawing.Size(227, 460);
            this.GB_Button.ResumeLayout(false);
            this.GB_Button.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GB_Button;
        private System.Windows.Forms.Button B_中央に配置;
        private System.Windows.Forms.Button B_右回転1;
        private System.Windows.Forms.Button B_左回転1;
        private System.Windows.Forms.TextBox TB_回転角度;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button B_左回転10;
        private System.Windows.Forms.Button B_右回転10;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton RB_トリミング_OFF;
        private System.Windows.Forms.CheckBox CB_サイズ制限;
        private System.Windows.Forms.Button B_任意図形変更;
        private System.Windows.Forms.RadioButton RB_トリミング_八角;
        private System.Windows.Forms.RadioButton RB_トリミング_円;
        private System.Windows.Forms.RadioButton RB_トリミング_ひし形;
        private System.Windows.Forms.RadioButton RB_トリミング_任意図形;
        private System.Windows.Forms.RadioButton RB_トリミング_四角;
        private System.Windows.Forms.Button B_画像削除;
        private System.Windows.Forms.Button B_サイズ大;
        private System.Windows.Forms.Button B_配置順序上;
        private System.Windows.Forms.Button B_配置順序下;
        private System.Windows.Forms.Button B_移動右;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button B_移動左;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button B_移動下;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button B_移動上;
        private System.Windows.Forms.Button B_サイズ小;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TB_中心Y;
        private System.Windows.Forms.TextBox TB_サイズY;
        private System.Windows.Forms.TextBox TB_右下Y;
        private System.Windows.Forms.Label L_FileName;
        private System.Windows.Forms.TextBox TB_サイズX;
        private System.Windows.Forms.TextBox TB_中心X;
        private System.Windows.Forms.TextBox TB_配置順序;
        private System.Windows.Forms.TextBox TB_右下X;
        private System.Windows.Forms.TextBox TB_左上Y;
        private System.Windows.Forms.TextBox TB_左上X;
        private System.Windows.Forms.Button B_FullSize;
    }
}
