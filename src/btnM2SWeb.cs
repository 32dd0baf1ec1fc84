/*
 * Opens a fixed web page through Process.Start, which hands the address to the system's default
 * browser, on each click.
 */
using System.Diagnostics;

namespace GalvaLin
{
    public class btnM2SWeb : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnM2SWeb()
        {
        }

        protected override void OnClick()
        {
            Process.Start("http://www.tool-vendor.example/annrep.html");
        }

        protected override void OnUpdate()
        {
        }
    }

}
