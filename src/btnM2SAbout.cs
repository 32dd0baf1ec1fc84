/*
 * Shows the modal DlgAbout dialog each time the toolbar button is clicked; OnUpdate leaves the
 * button state unchanged.
 */
namespace GalvaLin
{
    public class btnM2SAbout : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnM2SAbout()
        {
        }

        protected override void OnClick()
        {
            DlgAbout dlg = new DlgAbout();
            dlg.ShowDialog();
        }

        protected override void OnUpdate()
        {
        }
    }

}
