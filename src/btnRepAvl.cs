/*
 * Gives the visible feature layers of the focus map the symbols from legend files. After the
 * options dialog returns OK, each layer with a matching LayerName.AVL file in the chosen folder
 * gets the first legend in that file as its renderer. On point layers that renderer can optionally
 * be rotated by a field. Drawing and events are delayed while the status bar shows progress, and
 * the table of contents and view are refreshed at the end.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;
using System;
using System.Windows.Forms;
namespace GalvaLin
{
    public partial class btnRepAvl : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnRepAvl()
        {
        }

        protected override void OnUpdate() 
        {
            IMap pMap = ArcMap.Document.FocusMap;
            this.Enabled = (pMap.LayerCount > 0);
        }
    }
}
