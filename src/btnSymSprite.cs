/*
 * Opens the modal sprite symbol dialog (DlgSymSprite) when the toolbar button is clicked.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesFile;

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
            // A new dialog is created on every click, so no dialog state carries over between
            // clicks; ShowDialog blocks until the user closes it.
            DlgSymSprite dlg = new DlgSymSprite();
            dlg.ShowDialog();
            dlg.Dispose();
        }

        protected override void OnUpdate()
        {

        }
    }
}
