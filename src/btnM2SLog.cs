/*
 * Opens a fixed video web page through Process.Start, which hands the address to the system's
 * default browser, on each click.
 */
using System.Diagnostics;

namespace GalvaLin
{
    public class btnM2SLog : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnM2SLog()
        {
        }

        protected override void OnClick()
        {
            Process.Start("http://www.tool-vendor.example/video.html");
        }

        protected override void OnUpdate()
        {
        }
    }

}
