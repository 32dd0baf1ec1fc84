/*
 * Labelling options dialog. ShowOption loads the shared default text symbol, rotation type and the
 * label, alignment and angle field names from pubMap, and the label engine and reference scale from
 * the map, into the controls, then shows the form modally. On OK, the symbol, rotation type and
 * field names are written back to pubMap. The field, scale and engine combo boxes are public, and
 * this class does not apply their values to the map.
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
    public partial class DlgAnno : Form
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
            cmbAnnField.Text = pubMap.Field_LabelOfAnno;
            pDefaultSym = pubMap.Symbol_pDefAnno;
            UpdateFontLabel(pDefaultSym);
            cmbFieldVert.Text = pubMap.Field_AlignOfAnno;
            cmbFieldRotate.Text = pubMap.Field_AngleOfAnno;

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
            // Index 0 is the only symbol added above; if the selection is cancelled, pDefaultSym
            // stays as it was.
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
