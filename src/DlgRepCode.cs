/*
 * Collects the code field and an optional rotation-angle field for code-based symbolization.
 * Unlike the point-style dialog, OK offers no rotation choice and always sets pubMap.Type_Rotation
 * to geographic. Cancel changes nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace GalvaLin
{
	public class DlgRepCode: Form
	{
		private IContainer components;

		private Label label2;

		public TextBox tbRepField;

		public ComboBox cmbFieldAngle;

		private Label label1;

		private ImageList imageListLarge;

		private Button buttonCancel;

		private Button buttonOK;

		private TabControl tabControl1;

		private TabPage tabPage1;

		public DlgRepCode()
		{
			this.InitializeComponent();
		}

		private void DlgRep_Load(object sender, EventArgs e)
		{
			// A nonzero dongle status leaves the angle box disabled, showing its default "[空]".
			if (DogCheck.CheckDogStatus() > 0u)
			{
				this.cmbFieldAngle.Enabled = false;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The rotation type is written only after the code field passes this check, so a
			// rejected OK keeps the dialog open and leaves pubMap as it was.
			if (this.tbRepField.Text.Length > 0)
			{
				pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolGeographic;
				base.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show("参数编码字段不能为空！", "编码字段", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DlgRepCode));
			this.label2 = new Label();
			this.tbRepField = new TextBox();
			this.cmbFieldAngle = new ComboBox();
			this.label1 = new Label();
			this.imageListLarge = new ImageList(this.components);
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.tabControl1 = new TabControl();
			this.tabPage1 = new TabPage();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			base.SuspendLayout();
			this.label2.AutoSize = true;
			this.label2.Location = new Point(33, 48);
			this.label2.Margin = new Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(82, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "参数编码：";
			this.tbRepField.Location = new Point(151, 43);
			this.tbRepField.Margin = new Padding(4);
			this.tbRepField.Name = "tbRepField";
			this.tbRepField.Size = new Size(233, 25);
			this.tbRepField.TabIndex = 1;
			this.tbRepField.Text = "M2S_CODE";
			this.cmbFieldAngle.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.cmbFieldAngle.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.cmbFieldAngle.FormattingEnabled = true;
			this.cmbFieldAngle.Items.AddRange(new object[]
			{
				"[空]",
				"M2S_ANGLE",
				"M2S_"
			});
			this.cmbFieldAngle.Location = new Point(151, 98);
			this.cmbFieldAngle.Margin = new Padding(4);
			this.cmbFieldAngle.Name = "cmbFieldAngle";
			this.cmbFieldAngle.Size = new Size(233, 23);
			this.cmbFieldAngle.TabIndex = 3;
			this.cmbFieldAngle.Text = "[空]";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(33, 103);
			this.label1.Margin = new Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(82, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "旋转角度：";
			this.imageListLarge.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListLarge.ImageStream");
			this.imageListLarge.TransparentColor = Color.Transparent;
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
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(246, 223);
			this.buttonCancel.Margin = new Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(107, 38);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "取消";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonOK.Location = new Point(106, 223);
			this.buttonOK.Margin = new Padding(4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(107, 38);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "确定";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new Point(11, 12);
			this.tabControl1.Margin = new Padding(4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(436, 194);
			this.tabControl1.TabIndex = 4;
			this.tabPage1.Controls.Add(this.cmbFieldAngle);
			this.tabPage1.Controls.Add(this.tbRepField);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Location = new Point(4, 25);
			this.tabPage1.Margin = new Padding(4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new Padding(4);
			this.tabPage1.Size = new Size(428, 165);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "编码设置";
			this.tabPage1.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(8f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(464, 280);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Margin = new Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "DlgRepCode";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "编码符号化设置";
			base.Load += new EventHandler(this.DlgRep_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
