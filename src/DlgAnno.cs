/*
 * Labelling options dialog. ShowOption loads the shared default text symbol and rotation type from
 * pubMap, and the label engine and reference scale from the map, into the controls, then shows the
 * form modally. On OK, only the symbol and rotation type are written back to pubMap. The field,
 * scale and engine combo boxes are public, and this class does not apply their values to the map.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using stdole;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DisplayUI;

namespace GalvaLin
{
    public class DlgAnno : Form
    {
        /// <summary>
        /// Working copy of the default label symbol. It is set in ShowOption, replaced by the
        /// symbol selector, and copied to pubMap only when OK is clicked.
        /// </summary>
        public ITextSymbol pDefaultSym;

        public DlgAnno()
        {
            this.InitializeComponent();
            // Creates the shared default once, as 8-point text at angle 0 anchored left and
            // bottom; later dialogs reuse whatever pubMap holds.
            if (pubMap.Symbol_pDefAnno == null)
            {
                pubMap.Symbol_pDefAnno = new TextSymbolClass()
                {
                    Angle = 0,
                    Size = 8.0,
                    HorizontalAlignment = esriTextHorizontalAlignment.esriTHALeft,
                    VerticalAlignment = esriTextVerticalAlignment.esriTVABottom
                };
            }
        }

        public DialogResult ShowOption(IMap pMap)
        {
            if (pMap == null)
            {
                return DialogResult.No;
            }
            pDefaultSym = pubMap.Symbol_pDefAnno;
            UpdateFontLabel(pDefaultSym);

            if (pubMap.Type_RotationOfAnno == esriLabelRotationType.esriRotateLabelArithmetic)
            {
                radioRotationArith.Checked = true;
            }
            else
            {
                radioRotationGeo.Checked = true;
            }

            IAnnotateMap pAnnoEngine = pMap.AnnotationEngine;
            // Any engine whose name contains Maplex selects the second entry and anything else
            // selects the first, which matches the order of the cmbEngine items.
            if (pAnnoEngine.Name.Contains("Maplex"))
            {
                this.cmbEngine.SelectedIndex = 1;
            }
            else
            {
                this.cmbEngine.SelectedIndex = 0;
            }

            if (pMap.ReferenceScale > 0)
            {
                // The N format adds the culture's group separator and two decimals, so 50000 shows
                // as 1:50,000.00 under an English culture, unlike the preset entries. A scale of
                // zero or less shows the empty marker instead.
                string str = string.Format("{0:N}", pMap.ReferenceScale);
                this.cmbScale.Text = "1:" + str;
            }
            else
            {
                this.cmbScale.Text = "[空]";
            }
            // 关闭制图排列功能
            if (DogCheck.CheckDogStatus() > 0)
            {
                this.cmbFieldVert.Enabled = false;
                this.cmbFieldRotate.Enabled = false;
                // Index 0 is forced before the control is disabled, so the standard engine is
                // shown whatever engine the map uses.
                this.cmbEngine.SelectedIndex = 0;
                this.cmbEngine.Enabled = false;
            }
            return ShowDialog();
        }

        private void btnSymbol_Click(object sender, EventArgs e)
        {
            if (pDefaultSym == null) { return; }

            ISymbolSelector pSel = new SymbolSelectorClass();
            pSel.AddSymbol(pDefaultSym as ISymbol);
            if (pSel.SelectSymbol(0))
            {
                pDefaultSym = pSel.GetSymbolAt(0) as ITextSymbol;
                UpdateFontLabel(pDefaultSym);
            }
        }

        private void UpdateFontLabel(ITextSymbol pSym)
        {
            if (pSym == null) { return; }

            FontStyle fStyle = FontStyle.Regular;
            // Italic replaces Regular, which is zero, and the other styles are OR-ed on, so a
            // bold, underlined font gives Bold | Underline.
            if (pSym.Font.Italic) fStyle = FontStyle.Italic;
            if (pSym.Font.Bold) fStyle |= FontStyle.Bold;
            if (pSym.Font.Strikethrough) fStyle |= FontStyle.Strikeout;
            if (pSym.Font.Underline) fStyle |= FontStyle.Underline;

            // The preview uses the symbol's point size directly and converts its OLE RGB value
            // into a .NET color.
            this.labFont.Font = new Font(pSym.Font.Name, (float)pSym.Size, fStyle);
            this.labFont.ForeColor = ColorTranslator.FromOle(pSym.Color.RGB);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // 保存默认符号
            pubMap.Symbol_pDefAnno = pDefaultSym;
            // This handler runs before the form closes through the OK button's DialogResult, so
            // the caller of ShowOption sees the updated pubMap values.
            if (radioRotationArith.Checked)
            {
                pubMap.Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelArithmetic;
            }
            else
            {
                pubMap.Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelGeographic;
            }

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout. cmbEngine is a drop-down list that allows only the two engines, while
        /// the field and scale combos are editable and use the [空] entry for no value.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.label9 = new Label();
            this.lblScale = new Label();
            this.cmbScale = new ComboBox();
            this.lblEngine = new Label();
            this.cmbEngine = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.cmbAnnField = new ComboBox();
            this.labFont = new Label();
            this.label3 = new Label();
            this.btnSymbol = new Button();
            this.cmbFieldRotate = new ComboBox();
            this.cmbFieldVert = new ComboBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox4 = new GroupBox();
            this.label5 = new Label();
            this.radioRotationArith = new RadioButton();
            this.radioRotationGeo = new RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            base.SuspendLayout();
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(260, 416);
            this.buttonCancel.Margin = new Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(107, 31);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(103, 416);
            this.buttonOK.Margin = new Padding(4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(107, 31);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += this.buttonOK_Click;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(23, 36);
            this.label9.Margin = new Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(82, 15);
            this.label9.TabIndex = 9;
            this.label9.Text = "标注字段：";
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new Point(23, 32);
            this.lblScale.Margin = new Padding(4, 0, 4, 0);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new Size(97, 15);
            this.lblScale.TabIndex = 11;
            this.lblScale.Text = "参考比例尺：";
            this.cmbScale.FormattingEnabled = true;
            this.cmbScale.Items.AddRange(new object[]
            {
                "[空]",
                "1:1",
                "1:10",
                "1:100",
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
                "1:10,000,000"
            });
            this.cmbScale.Location = new Point(167, 29);
            this.cmbScale.Margin = new Padding(4);
            this.cmbScale.Name = "cmbScale";
            this.cmbScale.Size = new Size(252, 23);
            this.cmbScale.TabIndex = 12;
            this.cmbScale.Text = "1:1";
            this.lblEngine.AutoSize = true;
            this.lblEngine.Location = new Point(23, 76);
            this.lblEngine.Margin = new Padding(4, 0, 4, 0);
            this.lblEngine.Name = "lblEngine";
            this.lblEngine.Size = new Size(82, 15);
            this.lblEngine.TabIndex = 13;
            this.lblEngine.Text = "标注引擎：";
            this.cmbEngine.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEngine.FormattingEnabled = true;
            this.cmbEngine.Items.AddRange(new object[]
            {
                "Standard Label Engine",
                "Maplex Label Engine"
            });
            this.cmbEngine.Location = new Point(167, 72);
            this.cmbEngine.Margin = new Padding(4);
            this.cmbEngine.Name = "cmbEngine";
            this.cmbEngine.Size = new Size(252, 23);
            this.cmbEngine.TabIndex = 14;
            this.groupBox1.Controls.Add(this.cmbEngine);
            this.groupBox1.Controls.Add(this.lblEngine);
            this.groupBox1.Controls.Add(this.lblScale);
            this.groupBox1.Controls.Add(this.cmbScale);
            this.groupBox1.Location = new Point(19, 289);
            this.groupBox1.Margin = new Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(4);
            this.groupBox1.Size = new Size(453, 112);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "引擎：";
            this.groupBox2.Controls.Add(this.cmbAnnField);
            this.groupBox2.Controls.Add(this.labFont);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.btnSymbol);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Location = new Point(19, 15);
            this.groupBox2.Margin = new Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(4);
            this.groupBox2.Size = new Size(453, 125);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "标注：";
            this.cmbAnnField.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbAnnField.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbAnnField.FormattingEnabled = true;
            this.cmbAnnField.Items.AddRange(new object[]
            {
                "M2S_LABEL",
                "注释文字",
                "M2S_"
            });
            this.cmbAnnField.Location = new Point(167, 32);
            this.cmbAnnField.Margin = new Padding(4);
            this.cmbAnnField.Name = "cmbAnnField";
            this.cmbAnnField.Size = new Size(252, 23);
            this.cmbAnnField.TabIndex = 24;
            this.cmbAnnField.Text = "M2S_LABEL";
            this.labFont.BackColor = SystemColors.ControlLight;
            this.labFont.Location = new Point(164, 71);
            this.labFont.Margin = new Padding(4, 0, 4, 0);
            this.labFont.Name = "labFont";
            this.labFont.Size = new Size(184, 38);
            this.labFont.TabIndex = 23;
            this.labFont.Text = "标注文字ABc";
            this.labFont.TextAlign = ContentAlignment.MiddleCenter;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(23, 82);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(82, 15);
            this.label3.TabIndex = 22;
            this.label3.Text = "默认符号：";
            this.btnSymbol.Location = new Point(368, 71);
            this.btnSymbol.Margin = new Padding(4);
            this.btnSymbol.Name = "btnSymbol";
            this.btnSymbol.Size = new Size(52, 38);
            this.btnSymbol.TabIndex = 18;
            this.btnSymbol.Text = "符号";
            this.btnSymbol.UseVisualStyleBackColor = true;
            this.btnSymbol.Click += this.btnSymbol_Click;
            this.cmbFieldRotate.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbFieldRotate.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbFieldRotate.FormattingEnabled = true;
            this.cmbFieldRotate.Items.AddRange(new object[]
            {
                "[空]",
                "M2S_ANGLE",
                "M2S_"
            });
            this.cmbFieldRotate.Location = new Point(167, 64);
            this.cmbFieldRotate.Margin = new Padding(4);
            this.cmbFieldRotate.Name = "cmbFieldRotate";
            this.cmbFieldRotate.Size = new Size(252, 23);
            this.cmbFieldRotate.TabIndex = 26;
            this.cmbFieldRotate.Text = "[空]";
            this.cmbFieldVert.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbFieldVert.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbFieldVert.FormattingEnabled = true;
            this.cmbFieldVert.Items.AddRange(new object[]
            {
                "[空]",
                "M2S_ALIGN",
                "M2S_"
            });
            this.cmbFieldVert.Location = new Point(167, 28);
            this.cmbFieldVert.Margin = new Padding(4);
            this.cmbFieldVert.Name = "cmbFieldVert";
            this.cmbFieldVert.Size = new Size(252, 23);
            this.cmbFieldVert.TabIndex = 25;
            this.cmbFieldVert.Text = "[空]";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(29, 68);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(112, 15);
            this.label2.TabIndex = 21;
            this.label2.Text = "旋转角度字段：";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(29, 32);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(112, 15);
            this.label1.TabIndex = 20;
            this.label1.Text = "排列方向字段：";
            this.groupBox4.Controls.Add(this.cmbFieldVert);
            this.groupBox4.Controls.Add(this.cmbFieldRotate);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.radioRotationArith);
            this.groupBox4.Controls.Add(this.radioRotationGeo);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new Point(19, 148);
            this.groupBox4.Margin = new Padding(4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new Padding(4);
            this.groupBox4.Size = new Size(453, 134);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "排列与旋转";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(59, 101);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(82, 15);
            this.label5.TabIndex = 2;
            this.label5.Text = "旋转方式：";
            this.radioRotationArith.AutoSize = true;
            this.radioRotationArith.Location = new Point(167, 101);
            this.radioRotationArith.Margin = new Padding(4);
            this.radioRotationArith.Name = "radioRotationArith";
            this.radioRotationArith.Size = new Size(88, 19);
            this.radioRotationArith.TabIndex = 3;
            this.radioRotationArith.Text = "数学角度";
            this.radioRotationArith.UseVisualStyleBackColor = true;
            this.radioRotationGeo.AutoSize = true;
            this.radioRotationGeo.Checked = true;
            this.radioRotationGeo.Location = new Point(325, 101);
            this.radioRotationGeo.Margin = new Padding(4);
            this.radioRotationGeo.Name = "radioRotationGeo";
            this.radioRotationGeo.Size = new Size(88, 19);
            this.radioRotationGeo.TabIndex = 4;
            this.radioRotationGeo.TabStop = true;
            this.radioRotationGeo.Text = "地理角度";
            this.radioRotationGeo.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(8f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(488, 462);
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new Padding(4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DlgAnno";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "智能标注";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            base.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblScale;
        public System.Windows.Forms.ComboBox cmbScale;

        private System.Windows.Forms.Label lblEngine;
        public System.Windows.Forms.ComboBox cmbEngine;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSymbol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labFont;
        public System.Windows.Forms.ComboBox cmbAnnField;
        public System.Windows.Forms.ComboBox cmbFieldRotate;
        public System.Windows.Forms.ComboBox cmbFieldVert;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton radioRotationArith;
        private System.Windows.Forms.RadioButton radioRotationGeo;
    }
}
