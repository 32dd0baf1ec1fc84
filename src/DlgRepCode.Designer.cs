namespace GalvaLin
{
    partial class DlgRepCode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRepCode));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("1", 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("2", 1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("3", 2);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("4", 3);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("5", 4);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("6", 6);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("7", 7);
            this.label2 = new System.Windows.Forms.Label();
            this.tbRepField = new System.Windows.Forms.TextBox();
            this.cmbFieldAngle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupRotation = new System.Windows.Forms.GroupBox();
            this.radioRotationGeo = new System.Windows.Forms.RadioButton();
            this.radioRotationArith = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripCmbType = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLoad = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDetail = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTile = new System.Windows.Forms.ToolStripButton();
            this.listGlyphs = new System.Windows.Forms.ListView();
            this.headID = new System.Windows.Forms.ColumnHeader();
            this.headSymName = new System.Windows.Forms.ColumnHeader();
            this.headerCategory = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupRotation.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "参数编码：";
            // 
            // tbRepField
            // 
            this.tbRepField.Location = new System.Drawing.Point(75, 23);
            this.tbRepField.Name = "tbRepField";
            this.tbRepField.Size = new System.Drawing.Size(113, 21);
            this.tbRepField.TabIndex = 1;
            this.tbRepField.Text = "M2S_SYMBOL";
            // 
            // cmbFieldAngle
            // 
            this.cmbFieldAngle.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbFieldAngle.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbFieldAngle.FormattingEnabled = true;
            this.cmbFieldAngle.Items.AddRange(new object[] {
            "[空]",
            "M2S_ANGLE"});
            this.cmbFieldAngle.Location = new System.Drawing.Point(75, 54);
            this.cmbFieldAngle.Name = "cmbFieldAngle";
            this.cmbFieldAngle.Size = new System.Drawing.Size(113, 20);
            this.cmbFieldAngle.TabIndex = 3;
            this.cmbFieldAngle.Text = "[空]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "旋转角度：";
            // 
            // imageListLarge
            // 
            this.imageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLarge.ImageStream")));
            this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLarge.Images.SetKeyName(0, "brick1.bmp");
            this.imageListLarge.Images.SetKeyName(1, "circle1.bmp");
            this.imageListLarge.Images.SetKeyName(2, "circle2.bmp");
            this.imageListLarge.Images.SetKeyName(3, "circle3.bmp");
            this.imageListLarge.Images.SetKeyName(4, "circle4.bmp");
            this.imageListLarge.Images.SetKeyName(5, "circle5.bmp");
            this.imageListLarge.Images.SetKeyName(6, "dot6.bmp");
            this.imageListLarge.Images.SetKeyName(7, "grass1.bmp");
            this.imageListLarge.Images.SetKeyName(8, "grass2.bmp");
            this.imageListLarge.Images.SetKeyName(9, "hacshd20.bmp");
            this.imageListLarge.Images.SetKeyName(10, "hacshd26.bmp");
            this.imageListLarge.Images.SetKeyName(11, "hacshd28.bmp");
            this.imageListLarge.Images.SetKeyName(12, "hacshd29.bmp");
            this.imageListLarge.Images.SetKeyName(13, "hacshd31.bmp");
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(306, 417);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(201, 417);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 30);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupRotation);
            this.groupBox1.Controls.Add(this.cmbFieldAngle);
            this.groupBox1.Controls.Add(this.tbRepField);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(8, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(381, 87);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "编码设置";
            // 
            // groupRotation
            // 
            this.groupRotation.Controls.Add(this.radioRotationGeo);
            this.groupRotation.Controls.Add(this.radioRotationArith);
            this.groupRotation.Location = new System.Drawing.Point(196, 17);
            this.groupRotation.Name = "groupRotation";
            this.groupRotation.Size = new System.Drawing.Size(174, 58);
            this.groupRotation.TabIndex = 4;
            this.groupRotation.TabStop = false;
            this.groupRotation.Text = "旋转方式";
            // 
            // radioRotationGeo
            // 
            this.radioRotationGeo.AutoSize = true;
            this.radioRotationGeo.Location = new System.Drawing.Point(97, 26);
            this.radioRotationGeo.Name = "radioRotationGeo";
            this.radioRotationGeo.Size = new System.Drawing.Size(71, 16);
            this.radioRotationGeo.TabIndex = 1;
            this.radioRotationGeo.Text = "地理角度";
            this.radioRotationGeo.UseVisualStyleBackColor = true;
            // 
            // radioRotationArith
            // 
            this.radioRotationArith.AutoSize = true;
            this.radioRotationArith.Checked = true;
            this.radioRotationArith.Location = new System.Drawing.Point(20, 26);
            this.radioRotationArith.Name = "radioRotationArith";
            this.radioRotationArith.Size = new System.Drawing.Size(71, 16);
            this.radioRotationArith.TabIndex = 0;
            this.radioRotationArith.TabStop = true;
            this.radioRotationArith.Text = "数学角度";
            this.radioRotationArith.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.toolStrip1);
            this.groupBox2.Controls.Add(this.listGlyphs);
            this.groupBox2.Location = new System.Drawing.Point(8, 102);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(381, 309);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "符号匹配";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripCmbType,
            this.toolStripSeparator1,
            this.toolStripBtnClear,
            this.toolStripBtnLoad,
            this.toolStripBtnDetail,
            this.toolStripBtnTile});
            this.toolStrip1.Location = new System.Drawing.Point(3, 17);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(375, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(68, 22);
            this.toolStripLabel1.Text = "符号类别：";
            // 
            // toolStripCmbType
            // 
            this.toolStripCmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripCmbType.Items.AddRange(new object[] {
            "子图符号",
            "线型符号",
            "图案符号"});
            this.toolStripCmbType.Name = "toolStripCmbType";
            this.toolStripCmbType.Size = new System.Drawing.Size(80, 25);
            this.toolStripCmbType.SelectedIndexChanged += new System.EventHandler(this.toolStripCmbType_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripBtnClear
            // 
            this.toolStripBtnClear.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtnClear.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnClear.Image")));
            this.toolStripBtnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnClear.Name = "toolStripBtnClear";
            this.toolStripBtnClear.Size = new System.Drawing.Size(60, 22);
            this.toolStripBtnClear.Text = "清除规则";
            this.toolStripBtnClear.Click += new System.EventHandler(this.toolStripBtnClear_Click);
            // 
            // toolStripBtnLoad
            // 
            this.toolStripBtnLoad.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripBtnLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtnLoad.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnLoad.Image")));
            this.toolStripBtnLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnLoad.Name = "toolStripBtnLoad";
            this.toolStripBtnLoad.Size = new System.Drawing.Size(84, 22);
            this.toolStripBtnLoad.Text = "加载匹配规则";
            this.toolStripBtnLoad.Click += new System.EventHandler(this.toolStripBtnLoad_Click);
            // 
            // toolStripBtnDetail
            // 
            this.toolStripBtnDetail.Checked = true;
            this.toolStripBtnDetail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripBtnDetail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDetail.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnDetail.Image")));
            this.toolStripBtnDetail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDetail.Name = "toolStripBtnDetail";
            this.toolStripBtnDetail.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnDetail.Text = "toolStripButton2";
            this.toolStripBtnDetail.Visible = false;
            this.toolStripBtnDetail.Click += new System.EventHandler(this.toolStripBtnDetail_Click);
            // 
            // toolStripBtnTile
            // 
            this.toolStripBtnTile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnTile.Image")));
            this.toolStripBtnTile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnTile.Name = "toolStripBtnTile";
            this.toolStripBtnTile.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnTile.Text = "toolStripButton1";
            this.toolStripBtnTile.Visible = false;
            this.toolStripBtnTile.Click += new System.EventHandler(this.toolStripBtnTile_Click);
            // 
            // listGlyphs
            // 
            this.listGlyphs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headID,
            this.headSymName,
            this.headerCategory});
            this.listGlyphs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listGlyphs.FullRowSelect = true;
            this.listGlyphs.GridLines = true;
            this.listGlyphs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listGlyphs.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7});
            this.listGlyphs.LabelWrap = false;
            this.listGlyphs.LargeImageList = this.imageListLarge;
            this.listGlyphs.Location = new System.Drawing.Point(3, 43);
            this.listGlyphs.Margin = new System.Windows.Forms.Padding(1);
            this.listGlyphs.MultiSelect = false;
            this.listGlyphs.Name = "listGlyphs";
            this.listGlyphs.ShowGroups = false;
            this.listGlyphs.ShowItemToolTips = true;
            this.listGlyphs.Size = new System.Drawing.Size(375, 263);
            this.listGlyphs.TabIndex = 1;
            this.listGlyphs.TileSize = new System.Drawing.Size(64, 64);
            this.listGlyphs.UseCompatibleStateImageBehavior = false;
            this.listGlyphs.View = System.Windows.Forms.View.Details;
            // 
            // headID
            // 
            this.headID.Text = "MapGIS序号";
            this.headID.Width = 72;
            // 
            // headSymName
            // 
            this.headSymName.Text = "ArcGIS符号名称";
            this.headSymName.Width = 223;
            // 
            // headerCategory
            // 
            this.headerCategory.Text = "备注";
            this.headerCategory.Width = 50;
            // 
            // DlgRepCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 451);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRepCode";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "编码符号化设置";
            this.Load += new System.EventHandler(this.DlgRep_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupRotation.ResumeLayout(false);
            this.groupRotation.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox tbRepField;
        public System.Windows.Forms.ComboBox cmbFieldAngle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageListLarge;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripBtnClear;
        private System.Windows.Forms.ToolStripButton toolStripBtnLoad;
        private System.Windows.Forms.ToolStripButton toolStripBtnDetail;
        private System.Windows.Forms.ToolStripButton toolStripBtnTile;
        private System.Windows.Forms.ListView listGlyphs;
        private System.Windows.Forms.ColumnHeader headID;
        private System.Windows.Forms.ColumnHeader headSymName;
        private System.Windows.Forms.ColumnHeader headerCategory;
        private System.Windows.Forms.RadioButton radioRotationArith;
        private System.Windows.Forms.RadioButton radioRotationGeo;
        private System.Windows.Forms.GroupBox groupRotation;
    }
}
