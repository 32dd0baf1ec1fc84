/*
 * Gathers the style, colour and size fields for line symbols. The colour model goes through
 * pubMap.Type_ColorModel, which RepStyle.GetColor follows: loaded on Load, written back on OK,
 * which is refused while the style field is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalvaLin
{
    public class DlgRepStyleLine : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonCancel;
        private Button buttonOK;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        public TextBox tbFieldStyle;
        public ComboBox cmbColor;
        private RadioButton radioColorRGB;
        private RadioButton radioColorCMYK;
        public ComboBox cmbSize;

        // No rule list of its own: the caller's dictionaries are taken and left as given.
        public DlgRepStyleLine(Dictionary<string, string> dicMark, Dictionary<string, string> dicLine, Dictionary<string, string> dicFill)
        {
            InitializeComponent();
        }

        private void DlgRepStyleLine_Load(object sender, EventArgs e)
        {
            if (pubMap.Type_ColorModel == m2sColorModel.m2sColorRGB)
            {
                radioColorRGB.Checked = true;
            }
            else
            {
                radioColorCMYK.Checked = true;
            }
        }

        /// <summary>
        /// Only a zero-length name is refused, so a name made of spaces passes. On refusal the form
        /// stays open because buttonOK has no DialogResult of its own. Cancel closes through its
        /// own DialogResult without running this handler, so the shared model stays unchanged.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (tbFieldStyle.Text.Length <= 0)
            {
                MessageBox.Show("图例名称字段不能为空！", "图例名称", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (radioColorRGB.Checked)
            {
                pubMap.Type_ColorModel = m2sColorModel.m2sColorRGB;
            }
            else
            {
                pubMap.Type_ColorModel = m2sColorModel.m2sColorCMYK;
            }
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

        /// <summary>
        /// cmbColor and cmbSize start on the "[空]" placeholder entry, and as editable combo boxes
        /// they also accept typed text.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.tbFieldStyle = new TextBox();
            this.cmbColor = new ComboBox();
            this.radioColorRGB = new RadioButton();
            this.radioColorCMYK = new RadioButton();
            this.cmbSize = new ComboBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbFieldStyle);
            this.groupBox1.Location = new Point(11, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(317, 52);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "图例名称";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 23);
            this.label1.Name = "label1";
            this.label1.Text = "图例名称字段：";
            this.tbFieldStyle.Location = new Point(114, 19);
            this.tbFieldStyle.Name = "tbFieldStyle";
            this.tbFieldStyle.Size = new Size(188, 21);
            this.tbFieldStyle.TabIndex = 1;
            this.tbFieldStyle.Text = "M2S_LTYPE";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbColor);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.radioColorRGB);
            this.groupBox2.Controls.Add(this.radioColorCMYK);
            this.groupBox2.Location = new Point(11, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(317, 80);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.Text = "图例颜色";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(18, 23);
            this.label2.Name = "label2";
            this.label2.Text = "图例颜色字段：";
            this.cmbColor.Items.AddRange(new object[] {
            "[空]",
            "M2S_SCOLR",
            "M2S_"});
            this.cmbColor.Location = new Point(114, 19);
            this.cmbColor.Name = "cmbColor";
            this.cmbColor.Size = new Size(188, 20);
            this.cmbColor.TabIndex = 1;
            this.cmbColor.Text = "[空]";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(18, 53);
            this.label3.Name = "label3";
            this.label3.Text = "颜色模型：";
            this.radioColorRGB.AutoSize = true;
            this.radioColorRGB.Checked = true;
            this.radioColorRGB.Location = new Point(114, 51);
            this.radioColorRGB.Name = "radioColorRGB";
            this.radioColorRGB.TabIndex = 3;
            this.radioColorRGB.Text = "RGB颜色";
            this.radioColorCMYK.AutoSize = true;
            this.radioColorCMYK.Location = new Point(220, 51);
            this.radioColorCMYK.Name = "radioColorCMYK";
            this.radioColorCMYK.TabIndex = 4;
            this.radioColorCMYK.Text = "CMYK颜色";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.cmbSize);
            this.groupBox3.Location = new Point(11, 156);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(317, 52);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.Text = "图例大小";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(18, 23);
            this.label4.Name = "label4";
            this.label4.Text = "图例大小字段：";
            this.cmbSize.Items.AddRange(new object[] {
            "[空]",
            "M2S_SWIDH",
            "M2S_SHEIH",
            "M2S_"});
            this.cmbSize.Location = new Point(114, 19);
            this.cmbSize.Name = "cmbSize";
            this.cmbSize.Size = new Size(188, 20);
            this.cmbSize.TabIndex = 1;
            this.cmbSize.Text = "[空]";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(185, 220);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 30);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(80, 220);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 30);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // DlgRepStyleLine
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(339, 262);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRepStyleLine";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "线图例参数符号化";
            this.Load += new EventHandler(this.DlgRepStyleLine_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
