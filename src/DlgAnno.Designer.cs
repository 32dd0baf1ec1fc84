using System; using System.Runtime.InteropServices;namespace GalvaLin {
    /// <summary>
    /// Dialog to configure the setting of text rendering and annotation.
    /// </summary>
    public partial class DlgAnno
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.cmbScale = new System.Windows.Forms.ComboBox();
            this.lblEngine = new System.Windows.Forms.Label();
            this.cmbEngine = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbAnnField = new System.Windows.Forms.ComboBox();
            this.labFont = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSymbol = new System.Windows.Forms.Button();
            this.cmbFieldRotate = new System.Windows.Forms.ComboBox();
            this.cmbFieldVert = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.radioRotationArith = new System.Windows.Forms.RadioButton();
            this.radioRotationGeo = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(195, 333);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(77, 333);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "标注字段：";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(17, 26);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(77, 12);
            this.lblScale.TabIndex = 11;
            this.lblScale.Text = "参考比例尺：";
            // 
            // cmbScale
            // 
            this.cmbScale.FormattingEnabled = true;
            this.cmbScale.Items.AddRange(new object[] {
            "无",
            "1:1,000",
            "1:2,000",
            "1:5,000",
            "1:10,000",
            "1:25,000",
            "1:50,000",
            "1:100,000",
            "1:200,000",
            "1:250,000",
            "1:500,000",
            "1:1,000,000",
            "1:2,000,000",
            "1:5,000,000",
            "1:10,000,000"});
            this.cmbScale.Location = new System.Drawing.Point(125, 23);
            this.cmbScale.Name = "cmbScale";
            this.cmbScale.Size = new System.Drawing.Size(190, 20);
            this.cmbScale.TabIndex = 12;
            // 
            // lblEngine
            // 
            this.lblEngine.AutoSize = true;
            this.lblEngine.Location = new System.Drawing.Point(17, 61);
            this.lblEngine.Name = "lblEngine";
            this.lblEngine.Size = new System.Drawing.Size(65, 12);
            this.lblEngine.TabIndex = 13;
            this.lblEngine.Text = "标注引擎：";
            // 
            // cmbEngine
            // 
            this.cmbEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEngine.FormattingEnabled = true;
            this.cmbEngine.Items.AddRange(new object[] {
            "Standard Label Engine",
            "Maplex Label Engine"});
            this.cmbEngine.Location = new System.Drawing.Point(125, 58);
            this.cmbEngine.Name = "cmbEngine";
            this.cmbEngine.Size = new System.Drawing.Size(190, 20);
            this.cmbEngine.TabIndex = 14;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbEngine);
            this.groupBox1.Controls.Add(this.lblEngine);
            this.groupBox1.Controls.Add(this.lblScale);
            this.groupBox1.Controls.Add(this.cmbScale);
            this.groupBox1.Location = new System.Drawing.Point(14, 231);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(340, 90);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "引擎：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbAnnField);
            this.groupBox2.Controls.Add(this.labFont);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.btnSymbol);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Location = new System.Drawing.Point(14, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(340, 100);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "标注：";
            // 
            // cmbAnnField
            // 
            this.cmbAnnField.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbAnnField.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbAnnField.FormattingEnabled = true;
            this.cmbAnnField.Items.AddRange(new object[] {
            "M2S_LABEL",
            "注释文字",
            "M2S_"});
            this.cmbAnnField.Location = new System.Drawing.Point(125, 26);
            this.cmbAnnField.Name = "cmbAnnField";
            this.cmbAnnField.Size = new System.Drawing.Size(190, 20);
            this.cmbAnnField.TabIndex = 24;
            this.cmbAnnField.Text = "M2S_LABEL";
            // 
            // labFont
            // 
            this.labFont.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labFont.Location = new System.Drawing.Point(123, 57);
            this.labFont.Name = "labFont";
            this.labFont.Size = new System.Drawing.Size(138, 30);
            this.labFont.TabIndex = 23;
            this.labFont.Text = "标注文字ABc";
            this.labFont.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 22;
            this.label3.Text = "默认符号：";
            // 
            // btnSymbol
            // 
            this.btnSymbol.Location = new System.Drawing.Point(276, 57);
            this.btnSymbol.Name = "btnSymbol";
            this.btnSymbol.Size = new System.Drawing.Size(39, 30);
            this.btnSymbol.TabIndex = 18;
            this.btnSymbol.Text = "符号";
            this.btnSymbol.UseVisualStyleBackColor = true;
            this.btnSymbol.Click += new System.EventHandler(this.btnSymbol_Click);
            // 
            // cmbFieldRotate
            // 
            this.cmbFieldRotate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbFieldRotate.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbFieldRotate.FormattingEnabled = true;
            this.cmbFieldRotate.Items.AddRange(new object[] {
            "[无]",
            "M2S_ANGLE",
            "M2S_"});
            this.cmbFieldRotate.Location = new System.Drawing.Point(125, 51);
            this.cmbFieldRotate.Name = "cmbFieldRotate";
            this.cmbFieldRotate.Size = new System.Drawing.Size(190, 20);
            this.cmbFieldRotate.TabIndex = 26;
            this.cmbFieldRotate.Text = "M2S_ANGLE";
            // 
            // cmbFieldVert
            // 
            this.cmbFieldVert.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbFieldVert.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbFieldVert.FormattingEnabled = true;
            this.cmbFieldVert.Items.AddRange(new object[] {
            "[无]",
            "M2S_ALIGN",
            "M2S_"});
            this.cmbFieldVert.Location = new System.Drawing.Point(125, 22);
            this.cmbFieldVert.Name = "cmbFieldVert";
            this.cmbFieldVert.Size = new System.Drawing.Size(190, 20);
            this.cmbFieldVert.TabIndex = 25;
            this.cmbFieldVert.Text = "M2S_ALIGN";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "旋转角度字段：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 20;
            this.label1.Text = "排列方向字段：";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cmbFieldVert);
            this.groupBox4.Controls.Add(this.cmbFieldRotate);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.radioRotationArith);
            this.groupBox4.Controls.Add(this.radioRotationGeo);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new System.Drawing.Point(14, 118);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(340, 107);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "排列与旋转";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(44, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "旋转方式：";
            // 
            // radioRotationArith
            // 
            this.radioRotationArith.AutoSize = true;
            this.radioRotationArith.Checked = true;
            this.radioRotationArith.Location = new System.Drawing.Point(125, 81);
            this.radioRotationArith.Name = "radioRotationArith";
            this.radioRotationArith.Size = new System.Drawing.Size(71, 16);
            this.radioRotationArith.TabIndex = 3;
            this.radioRotationArith.TabStop = true;
            this.radioRotationArith.Text = "数学角度";
            this.radioRotationArith.UseVisualStyleBackColor = true;
            // 
            // radioRotationGeo
            // 
            this.radioRotationGeo.AutoSize = true;
            this.radioRotationGeo.Location = new System.Drawing.Point(244, 81);
            this.radioRotationGeo.Name = "radioRotationGeo";
            this.radioRotationGeo.Size = new System.Drawing.Size(71, 16);
            this.radioRotationGeo.TabIndex = 4;
            this.radioRotationGeo.Text = "地理角度";
            this.radioRotationGeo.UseVisualStyleBackColor = true;
            // 
            // DlgAnno
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 370);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAnno";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "智能标注";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
