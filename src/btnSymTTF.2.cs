using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;

namespace GalvaLin
{
    /// <summary>
    /// Opens the TrueType font symbol dialog modally. The button is always enabled.
    /// </summary>
    public class btnSymTTF : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnSymTTF()
        {
        }

        protected override void OnClick()
        {
            DlgSymTTF dlgSymTTF = new DlgSymTTF();
            dlgSymTTF.ShowDialog();
        }

        protected override void OnUpdate()
        {
        }
    }


}
