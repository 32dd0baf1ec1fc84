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
    }
}
