/*
 * Opens the modal TrueType symbol dialog (DlgSymTTF) when the toolbar button is clicked.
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
    /// Opens the TrueType font symbol dialog modally. The button is always enabled.
    /// </summary>
    public class btnSymTTF : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnSymTTF()
        {
        }

        protected override void OnClick()
        {
            // A new dialog is created on every click, so no dialog state carries over between
            // clicks; ShowDialog blocks until the user closes it.
            DlgSymTTF dlg = new DlgSymTTF();
            dlg.ShowDialog();
            dlg.Dispose();
        }

        protected override void OnUpdate()
        {

        }
    }
}
