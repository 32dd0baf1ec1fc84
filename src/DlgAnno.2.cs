using System; using System.Runtime.InteropServices;using System;
using System.Windows.Forms;

using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DisplayUI;

namespace GalvaLin
{
    /// <summary>
    /// Dialog to configure the setting of text rendering and annotation.
    /// </summary>
    public partial class DlgAnno : Form
    {
        public ITextSymbol pDefaultSym = null;

        public DlgAnno()
        {
            InitializeComponent();

            // The shared default symbol is created only once, at 8 points with no angle, so every
            // later dialog opens on the same instance.
            if (pubMap.Symbol_pDefAnno == null)
            {
                pubMap.Symbol_pDefAnno = new TextSymbol() as ITextSymbol;
                pubMap.Symbol_pDefAnno.Angle = 0;
                pubMap.Symbol_pDefAnno.Size = 8;
            }
        }

        public DialogResult ShowOption(IMap pMap)
        {
            if (pMap == null)
            {
                return DialogResult.No;
            }

            cmbAnnField.Text = pubMap.Field_LabelOfAnno;
            // This points at the shared symbol, not a copy; only the selector replaces it, and OK
            // writes it back.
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

            IAnnotateMap pAnnoMap = pMap.AnnotationEngine as IAnnotateMap;
            // Any engine whose name lacks "Maplex" is shown as the standard engine, index 0.
            if (pAnnoMap.Name.Contains("Maplex"))
            {
                cmbEngine.SelectedIndex = 1;
            }
            else
            {   //  标准引擎
                cmbEngine.SelectedIndex = 0;
            }

            if (pMap.ReferenceScale > 0)
            {
                // The N format follows the current culture, so a reference scale of 50000 shows as
                // "1:50,000.00" under en-US.
                string sScale = String.Format("{0:N}", pMap.ReferenceScale);
                cmbScale.Text = "1:" + sScale;
            }
            else
            {
                cmbScale.Text = "1:1";
            }

            return this.ShowDialog();
        }

        private void btnSymbol_Click(object sender, EventArgs e)
        {
            if (pDefaultSym == null)
            {
                return;
            }

            ISymbolSelector pSelector = new SymbolSelector();
            pSelector.AddSymbol(pDefaultSym as ISymbol);
            // Index 0 is the only symbol added above; if the selection is cancelled, pDefaultSym
            // stays as it was.
            if (pSelector.SelectSymbol(0))
            {
                pDefaultSym = pSelector.GetSymbolAt(0) as ITextSymbol;
                UpdateFontLabel(pDefaultSym);
            }
        }

        private void UpdateFontLabel(ITextSymbol pSym)
        {
            if (pSym == null)
            {
                return;
            }

            System.Drawing.FontStyle pFS = System.Drawing.FontStyle.Regular;
            if (pSym.Font.Italic)
                pFS = System.Drawing.FontStyle.Italic;
            if (pSym.Font.Bold)
                pFS |= System.Drawing.FontStyle.Bold;
            if (pSym.Font.Strikethrough)
                pFS |= System.Drawing.FontStyle.Strikeout;
            if (pSym.Font.Underline)
                pFS |= System.Drawing.FontStyle.Underline;

            labFont.Font = new System.Drawing.Font(pSym.Font.Name, (float)pSym.Size, pFS);
            // FromOle reads the ArcObjects RGB value as an OLE color.
            labFont.ForeColor = System.Drawing.ColorTranslator.FromOle(pSym.Color.RGB);
        }

        /// <summary>
        /// This runs only on OK, so Cancel leaves pubMap untouched. Scale and engine are not stored
        /// here; they stay in the public combos.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //  更新地图参数
            pubMap.Field_LabelOfAnno = cmbAnnField.Text;
            pubMap.Field_AlignOfAnno = cmbFieldVert.Text;
            pubMap.Field_AngleOfAnno = cmbFieldRotate.Text;
            pubMap.Symbol_pDefAnno = pDefaultSym;

            if (radioRotationArith.Checked)
            {
                pubMap.Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelArithmetic;
            }
            else
            {
                pubMap.Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelGeographic;
            }
        }
    }
}
