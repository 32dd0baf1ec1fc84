/*
 * Gathers the attribute fields and conventions for point symbols, and passes the color-model and
 * rotation choices through the shared pubMap settings. On Load, pubMap sets the radio buttons,
 * replacing the designer defaults. On OK they are written back, but only when the legend-name
 * field is non-empty. GetSymbol finds a named symbol in a style gallery and returns a copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;


namespace GalvaLin
{
	public class DlgRepStylePoint : Form
	{
		private IContainer components;

		private Button buttonCancel;

		private Button buttonOK;

		private TabControl tabControl1;

		private TabPage pageStyle;

		public ComboBox cmbFieldAngle;

		public TextBox tbFieldStyle;

		private Label label5;

		private ImageList imageListLarge;

		private ImageList imageListSmall;

		public ComboBox cmbSize;

		public ComboBox cmbColor;

		private Label label2;

		private Label label1;

		private RadioButton radioColorCMYK;

		private RadioButton radioColorRGB;

		private RadioButton radioRotationGeo;

		private RadioButton radioRotationArith;

		private GroupBox groupBox1;

		private GroupBox groupBox4;

		private Label label6;

		private GroupBox groupBox3;

		private Label label3;

		private GroupBox groupBox2;

		private Label label4;

		public DlgRepStylePoint()
		{
			this.InitializeComponent();
		}

		// No rule list of its own: the caller's dictionaries are taken and left as given.
		public DlgRepStylePoint(Dictionary<string, string> dicMark, Dictionary<string, string> dicLine, Dictionary<string, string> dicFill) : this()
		{
		}

		private void DlgRepStylePoint_Load(object sender, EventArgs e)
		{
			// Any nonzero dongle status disables the angle box, so it keeps its designer text.
			if (DogCheck.CheckDogStatus() > 0u)
			{
				this.cmbFieldAngle.Enabled = false;
			}
			// Any rotation type other than arithmetic shows as geographic, and any color model
			// other than RGB shows as CMYK.
			if (pubMap.Type_Rotation == esriSymbolRotationType.esriRotateSymbolArithmetic)
			{
				this.radioRotationArith.Checked = true;
			}
			else
			{
				this.radioRotationGeo.Checked = true;
			}
			if (pubMap.Type_ColorModel == m2sColorModel.m2sColorRGB)
			{
				this.radioColorRGB.Checked = true;
			}
			else
			{
				this.radioColorCMYK.Checked = true;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Only the length is checked, so whitespace passes. On empty input the message shows
			// and DialogResult stays unset, so the form stays open and pubMap is untouched.
			if (this.tbFieldStyle.Text.Length > 0)
			{
				if (this.radioColorRGB.Checked)
				{
					pubMap.Type_ColorModel = m2sColorModel.m2sColorRGB;
				}
				else
				{
					pubMap.Type_ColorModel = m2sColorModel.m2sColorCMYK;
				}
				if (this.radioRotationArith.Checked)
				{
					pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;
				}
				else
				{
					pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolGeographic;
				}
				// Setting DialogResult closes the modal dialog. Cancel closes through its own
				// DialogResult and never writes pubMap.
				base.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show("图例名称字段不能为空！", "图例名称", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Walks the gallery classes until one is named sGalleryClassName, then takes the first of
		/// its items whose name equals symbolName and duplicates it through pubMap.DupSymbol. Any
		/// exception makes the result null. That includes the release of a still-null enumerator
		/// when no class name matches.
		/// </summary>
		private ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
		{
			ISymbol result = null;
			try
			{
				IEnumStyleGalleryItem enumStyleGalleryItem = null;
				IStyleGalleryItem styleGalleryItem = null;
				IStyleGalleryClass styleGalleryClass = null;
				for (int i = 0; i < pStyleGaller.ClassCount; i++)
				{
					if (result != null)
					{
						break;
					}
					styleGalleryClass = pStyleGaller.get_Class(i);
					if (!(styleGalleryClass.Name != sGalleryClassName))
					{
						enumStyleGalleryItem = pStyleGaller.get_Items(sGalleryClassName, "", "");
						enumStyleGalleryItem.Reset();
						for (styleGalleryItem = enumStyleGalleryItem.Next(); styleGalleryItem != null; styleGalleryItem = enumStyleGalleryItem.Next())
						{
							if (styleGalleryItem.Name == symbolName)
							{
								result = (styleGalleryItem.Item as ISymbol);
								break;
							}
						}
						if (result != null)
						{
							break;
						}
					}
				}
				Marshal.ReleaseComObject(enumStyleGalleryItem);
				Marshal.ReleaseComObject(styleGalleryClass);
				result = pubMap.DupSymbol((ISymbol)result);
				return result;
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DlgRepStylePoint));
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.tabControl1 = new TabControl();
			this.pageStyle = new TabPage();
			this.groupBox4 = new GroupBox();
			this.label6 = new Label();
			this.label2 = new Label();
			this.cmbFieldAngle = new ComboBox();
			this.radioRotationArith = new RadioButton();
			this.radioRotationGeo = new RadioButton();
			this.groupBox3 = new GroupBox();
			this.label3 = new Label();
			this.cmbSize = new ComboBox();
			this.groupBox2 = new GroupBox();
			this.label5 = new Label();
			this.tbFieldStyle = new TextBox();
			this.groupBox1 = new GroupBox();
			this.label4 = new Label();
			this.label1 = new Label();
			this.radioColorCMYK = new RadioButton();
			this.radioColorRGB = new RadioButton();
			this.cmbColor = new ComboBox();
			this.imageListLarge = new ImageList(this.components);
			this.imageListSmall = new ImageList(this.components);
			this.tabControl1.SuspendLayout();
			this.pageStyle.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(275, 478);
			this.buttonCancel.Margin = new Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(107, 38);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "取消";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonOK.Location = new Point(135, 478);
			this.buttonOK.Margin = new Padding(4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(107, 38);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "确定";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.tabControl1.Controls.Add(this.pageStyle);
			this.tabControl1.Location = new Point(15, 15);
			this.tabControl1.Margin = new Padding(4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(509, 458);
			this.tabControl1.TabIndex = 0;
			this.pageStyle.Controls.Add(this.groupBox4);
			this.pageStyle.Controls.Add(this.groupBox3);
			this.pageStyle.Controls.Add(this.groupBox2);
			this.pageStyle.Controls.Add(this.groupBox1);
			this.pageStyle.Location = new Point(4, 25);
			this.pageStyle.Margin = new Padding(4);
			this.pageStyle.Name = "pageStyle";
			this.pageStyle.Padding = new Padding(4);
			this.pageStyle.Size = new Size(501, 429);
			this.pageStyle.TabIndex = 0;
			this.pageStyle.Text = "图例设置";
			this.pageStyle.UseVisualStyleBackColor = true;
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.cmbFieldAngle);
			this.groupBox4.Controls.Add(this.radioRotationArith);
			this.groupBox4.Controls.Add(this.radioRotationGeo);
			this.groupBox4.Location = new Point(17, 300);
			this.groupBox4.Margin = new Padding(4);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new Padding(4);
			this.groupBox4.Size = new Size(461, 106);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "旋转角度";
			this.label6.AutoSize = true;
			this.label6.Location = new Point(27, 34);
			this.label6.Margin = new Padding(4, 0, 4, 0);
			this.label6.Name = "label6";
			this.label6.Size = new Size(112, 15);
			this.label6.TabIndex = 0;
			this.label6.Text = "旋转角度字段：";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(59, 70);
			this.label2.Margin = new Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(82, 15);
			this.label2.TabIndex = 2;
			this.label2.Text = "旋转方式：";
			this.cmbFieldAngle.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.cmbFieldAngle.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.cmbFieldAngle.FormattingEnabled = true;
			this.cmbFieldAngle.Items.AddRange(new object[]
			{
				"[空]",
				"M2S_ANGLE",
				"M2S_"
			});
			this.cmbFieldAngle.Location = new Point(167, 30);
			this.cmbFieldAngle.Margin = new Padding(4);
			this.cmbFieldAngle.Name = "cmbFieldAngle";
			this.cmbFieldAngle.Size = new Size(252, 23);
			this.cmbFieldAngle.TabIndex = 1;
			this.cmbFieldAngle.Text = "[空]";
			this.radioRotationArith.AutoSize = true;
			this.radioRotationArith.Location = new Point(167, 70);
			this.radioRotationArith.Margin = new Padding(4);
			this.radioRotationArith.Name = "radioRotationArith";
			this.radioRotationArith.Size = new Size(88, 19);
			this.radioRotationArith.TabIndex = 3;
			this.radioRotationArith.Text = "数学角度";
			this.radioRotationArith.UseVisualStyleBackColor = true;
			this.radioRotationGeo.AutoSize = true;
			this.radioRotationGeo.Checked = true;
			this.radioRotationGeo.Location = new Point(325, 70);
			this.radioRotationGeo.Margin = new Padding(4);
			this.radioRotationGeo.Name = "radioRotationGeo";
			this.radioRotationGeo.Size = new Size(88, 19);
			this.radioRotationGeo.TabIndex = 4;
			this.radioRotationGeo.TabStop = true;
			this.radioRotationGeo.Text = "地理角度";
			this.radioRotationGeo.UseVisualStyleBackColor = true;
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.cmbSize);
			this.groupBox3.Location = new Point(20, 218);
			this.groupBox3.Margin = new Padding(4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new Padding(4);
			this.groupBox3.Size = new Size(457, 71);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "图例大小";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(24, 32);
			this.label3.Margin = new Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(112, 15);
			this.label3.TabIndex = 0;
			this.label3.Text = "图例大小字段：";
			this.cmbSize.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.cmbSize.AutoCompleteSource = AutoCompleteSource.RecentlyUsedList;
			this.cmbSize.FormattingEnabled = true;
			this.cmbSize.Items.AddRange(new object[]
			{
				"[空]",
				"M2S_SWIDH",
				"M2S_SHEIH",
				"M2S_"
			});
			this.cmbSize.Location = new Point(168, 29);
			this.cmbSize.Margin = new Padding(4);
			this.cmbSize.Name = "cmbSize";
			this.cmbSize.Size = new Size(252, 23);
			this.cmbSize.TabIndex = 1;
			this.cmbSize.Text = "[空]";
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.tbFieldStyle);
			this.groupBox2.Location = new Point(20, 16);
			this.groupBox2.Margin = new Padding(4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new Padding(4);
			this.groupBox2.Size = new Size(457, 70);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "图例名称";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(24, 31);
			this.label5.Margin = new Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(112, 15);
			this.label5.TabIndex = 0;
			this.label5.Text = "图例名称字段：";
			this.tbFieldStyle.AutoCompleteCustomSource.AddRange(new string[]
			{
				"M2S_SUBNO",
				"M2S_LTYPE",
				"M2S_FTYPE",
				"M2S_"
			});
			this.tbFieldStyle.Location = new Point(167, 28);
			this.tbFieldStyle.Margin = new Padding(4);
			this.tbFieldStyle.Name = "tbFieldStyle";
			this.tbFieldStyle.Size = new Size(252, 25);
			this.tbFieldStyle.TabIndex = 1;
			this.tbFieldStyle.Text = "M2S_SUBNO";
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.radioColorCMYK);
			this.groupBox1.Controls.Add(this.radioColorRGB);
			this.groupBox1.Controls.Add(this.cmbColor);
			this.groupBox1.Location = new Point(17, 96);
			this.groupBox1.Margin = new Padding(4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new Padding(4);
			this.groupBox1.Size = new Size(461, 109);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "图例颜色";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(27, 36);
			this.label4.Margin = new Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new Size(112, 15);
			this.label4.TabIndex = 0;
			this.label4.Text = "图例颜色字段：";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(59, 70);
			this.label1.Margin = new Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(82, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "颜色模型：";
			this.radioColorCMYK.AutoSize = true;
			this.radioColorCMYK.Location = new Point(319, 70);
			this.radioColorCMYK.Margin = new Padding(4);
			this.radioColorCMYK.Name = "radioColorCMYK";
			this.radioColorCMYK.Size = new Size(90, 19);
			this.radioColorCMYK.TabIndex = 5;
			this.radioColorCMYK.Text = "CMYK颜色";
			this.radioColorCMYK.UseVisualStyleBackColor = true;
			this.radioColorRGB.AutoSize = true;
			this.radioColorRGB.Checked = true;
			this.radioColorRGB.Location = new Point(171, 70);
			this.radioColorRGB.Margin = new Padding(4);
			this.radioColorRGB.Name = "radioColorRGB";
			this.radioColorRGB.Size = new Size(82, 19);
			this.radioColorRGB.TabIndex = 3;
			this.radioColorRGB.TabStop = true;
			this.radioColorRGB.Text = "RGB颜色";
			this.radioColorRGB.UseVisualStyleBackColor = true;
			this.cmbColor.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.cmbColor.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.cmbColor.FormattingEnabled = true;
			this.cmbColor.Items.AddRange(new object[]
			{
				"[空]",
				"M2S_SCOLR",
				"M2S_"
			});
			this.cmbColor.Location = new Point(169, 32);
			this.cmbColor.Margin = new Padding(4);
			this.cmbColor.Name = "cmbColor";
			this.cmbColor.Size = new Size(252, 23);
			this.cmbColor.TabIndex = 1;
			this.cmbColor.Text = "[空]";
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
			this.imageListSmall.ColorDepth = ColorDepth.Depth8Bit;
			this.imageListSmall.ImageSize = new Size(16, 16);
			this.imageListSmall.TransparentColor = Color.Transparent;
			base.AutoScaleDimensions = new SizeF(8f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(533, 521);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Margin = new Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "DlgRepStylePoint";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "图例参数符号化";
			base.Load += new EventHandler(this.DlgRepStylePoint_Load);
			this.tabControl1.ResumeLayout(false);
			this.pageStyle.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
