/*
 * Modal dialog that collects a folder path for ArcView 3 AVL legend files and a symbol rotation
 * mode, and shares the mode through pubMap.Type_Rotation. The Load handler copies the stored mode
 * into the radio buttons, and the OK handler writes the choice back only after the folder check
 * passes. The path box and angle-field combo are public so the caller can read them after
 * ShowDialog returns.
 */
using System;
using ESRI.ArcGIS.Carto;
using System.Windows.Forms;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using System.IO;

namespace GalvaLin
{
    public class DlgRepAvl : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label3;
        public TextBox tbPathAvl;
        private Button btnPathAvl;
        private Button buttonCancel;
        private Button buttonOK;
        public ComboBox cmbFieldAngle;
        private Label label1;
        private Label label2;
        private RadioButton radioRotationArith;
        private RadioButton radioRotationGeo;
        private GroupBox groupBox2;

        public DlgRepAvl()
        {
            InitializeComponent();
        }
     

        /// <summary>
        /// Fills the path box only when the folder browser returns OK; cancelling keeps the current
        /// text.
        /// </summary>
        private void btnPathAvl_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                tbPathAvl.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Arithmetic is checked only when the shared mode is arithmetic; any other value selects
        /// geographic.
        /// </summary>
        private void DlgRepAvl_Load(object sender, EventArgs e)
        {
            if (pubMap.Type_Rotation == esriSymbolRotationType.esriRotateSymbolArithmetic)
            {
                radioRotationArith.Checked = true;
            }
            else
            {
                radioRotationGeo.Checked = true;
            }
           
        }

        /// <summary>
        /// A missing folder shows a message and returns without setting DialogResult, so the dialog
        /// stays open and the rotation mode is left unchanged.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(tbPathAvl.Text))
            {
                MessageBox.Show("指定Avl符号路径不存在！", "符号路径",
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (radioRotationArith.Checked == true)
            {
               pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;
            }
            else
            {
                pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolGeographic;
            }

            // Setting DialogResult closes the modal dialog; Cancel closes through its own
            // DialogResult and never writes the mode.
            this.DialogResult = DialogResult.OK;
        }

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
            this.groupBox1 = new GroupBox();
            this.cmbFieldAngle = new ComboBox();
            this.label1 = new Label();
            this.label3 = new Label();
            this.tbPathAvl = new TextBox();
            this.btnPathAvl = new Button();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.label2 = new Label();
            this.radioRotationArith = new RadioButton();
            this.radioRotationGeo = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbPathAvl);
            this.groupBox1.Controls.Add(this.btnPathAvl);
            this.groupBox1.Location = new System.Drawing.Point(11, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 85);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "AVL设置";
            // 
            // cmbFieldAngle
            // 
            this.cmbFieldAngle.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbFieldAngle.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbFieldAngle.FormattingEnabled = true;
            this.cmbFieldAngle.Items.AddRange(new object[] {
            "[空]",
            "M2S_ANGLE",
            "M2S_"});
            this.cmbFieldAngle.Location = new System.Drawing.Point(114, 26);
            this.cmbFieldAngle.Name = "cmbFieldAngle";
            this.cmbFieldAngle.Size = new System.Drawing.Size(188, 20);
            this.cmbFieldAngle.TabIndex = 37;
            this.cmbFieldAngle.Text = "M2S_ANGLE";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 36;
            this.label1.Text = "旋转角度：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(167, 12);
            this.label3.TabIndex = 23;
            this.label3.Text = "ArcView 3 AVL图例文件路径：";
            // 
            // tbPathAvl
            // 
            this.tbPathAvl.Location = new System.Drawing.Point(20, 48);
            this.tbPathAvl.Name = "tbPathAvl";
            this.tbPathAvl.Size = new System.Drawing.Size(245, 21);
            this.tbPathAvl.TabIndex = 24;
            // 
            // btnPathAvl
            // 
            this.btnPathAvl.Location = new System.Drawing.Point(271, 45);
            this.btnPathAvl.Name = "btnPathAvl";
            this.btnPathAvl.Size = new System.Drawing.Size(31, 25);
            this.btnPathAvl.TabIndex = 25;
            this.btnPathAvl.Text = "...";
            this.btnPathAvl.UseVisualStyleBackColor = true;
            this.btnPathAvl.Click += new EventHandler(this.btnPathAvl_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(178, 211);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 30);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(73, 211);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 30);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "旋转方式：";
            // 
            // radioRotationArith
            // 
            this.radioRotationArith.AutoSize = true;
            this.radioRotationArith.Checked = true;
            this.radioRotationArith.Location = new System.Drawing.Point(114, 57);
            this.radioRotationArith.Name = "radioRotationArith";
            this.radioRotationArith.Size = new System.Drawing.Size(71, 16);
            this.radioRotationArith.TabIndex = 15;
            this.radioRotationArith.TabStop = true;
            this.radioRotationArith.Text = "数学角度";
            this.radioRotationArith.UseVisualStyleBackColor = true;
            // 
            // radioRotationGeo
            // 
            this.radioRotationGeo.AutoSize = true;
            this.radioRotationGeo.Location = new System.Drawing.Point(231, 57);
            this.radioRotationGeo.Name = "radioRotationGeo";
            this.radioRotationGeo.Size = new System.Drawing.Size(71, 16);
            this.radioRotationGeo.TabIndex = 16;
            this.radioRotationGeo.Text = "地理角度";
            this.radioRotationGeo.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbFieldAngle);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.radioRotationGeo);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.radioRotationArith);
            this.groupBox2.Location = new System.Drawing.Point(11, 108);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(311, 88);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "旋转角度";
            // 
            // DlgRepAvl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 255);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRepAvl";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AVL符号化设置";
            this.Load += new EventHandler(this.DlgRepAvl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
