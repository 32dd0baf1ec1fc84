/*
 * Opens the modal color symbol dialog (DlgSymColor) when the toolbar button is clicked.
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
    /// Opens the color tool dialog modally. The button is always enabled.
    /// </summary>
    public class btnSymColor : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnSymColor()
        {
        }

        protected override void OnClick()
        {
            // A new dialog is created on every click, so no dialog state carries over between
            // clicks; ShowDialog blocks until the user closes it.
            DlgSymColor dlg = new DlgSymColor();
            dlg.ShowDialog();
            dlg.Dispose();
        }

        protected override void OnUpdate()
        {

        }
    }
}
