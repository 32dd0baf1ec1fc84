using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;

namespace GalvaLin
{
    /// <summary>
    /// Opens the color tool dialog modally. The button is always enabled.
    /// </summary>
    public class btnSymColor : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnSymColor()
        {
        }

        protected override void OnClick()
        {
            DlgSymColor dlgSymColor = new DlgSymColor();
            dlgSymColor.ShowDialog();
        }

        protected override void OnUpdate()
        {
        }
    }
}
