using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;

namespace GalvaLin
{
    /// <summary>
    /// Opens the symbol sprite dialog modally. The button is always enabled.
    /// </summary>
    public class btnSymSprite : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnSymSprite()
        {
        }

        protected override void OnClick()
        {
            DlgSymSprite dlgSymSprite = new DlgSymSprite();
            dlgSymSprite.ShowDialog();
        }

        protected override void OnUpdate()
        {
        }
    }
}
