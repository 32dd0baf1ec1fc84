/*
 * Applies a unique-value renderer to every visible point, polyline and polygon layer, classifying
 * features by a 32-character hex code field chosen in DlgRepCode. OnClick reads the code field and
 * the optional rotation field, suspends drawing and events, and calls RenderAllLayersCode. That
 * method sends each layer by geometry type to one of three Render...WithLegendCode methods. Each
 * of these scans all features and gives each distinct code the gallery symbol that its symbol
 * number matches through the rules loaded in DlgRepCode (else a copy of the default), coloured and
 * sized from the code's hex parts. The count of layers rendered decides whether a warning is shown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.CartographyTools;

namespace GalvaLin
{
    public partial class btnRepCode : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnRepCode()
        {
        }

        protected override void OnUpdate()
        {
            IMap map = ArcMap.Document.FocusMap;
            this.Enabled = map.LayerCount > 0;
        }
    }
}
