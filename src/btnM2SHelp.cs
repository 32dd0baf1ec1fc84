/*
 * Opens a fixed help web page through Process.Start, which hands the address to the system's
 * default browser; OnUpdate does nothing.
 */
using System.Diagnostics;

namespace GalvaLin
{
    public class btnM2SHelp : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnM2SHelp()
        {
        }

        protected override void OnClick()
        {
            Process.Start("http://www.tool-vendor.example/help.html");
        }

        protected override void OnUpdate()
        {
        }
    }

}
