/*
 * Applies unique-value symbology to every valid, visible polyline layer of the focus map once the
 * dialog is confirmed. OnClick hands the dialog the shared symbol match rules, stores the chosen
 * style, size and colour field names in the instance fields, suspends drawing and calls
 * RenderAllLayersStyle, which passes each polyline layer to RenderPolylineLayerWithStyle. That
 * method scans every feature, makes one class per distinct combination of field values joined by
 * the delimiter, and gives each class the gallery line symbol whose name the style value matches
 * through the rules, else a cloned red solid line; its width and colour can come from the fields.
 * The render methods read the stored names directly, so these must be set before they run.
 */
using System;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using System.Windows.Forms;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.CartoUI;

namespace GalvaLin
{
    public partial class btnRepStyleLine : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        private string m_fStyleName = "";        //样式字段名
        private string m_fSizeField = "";        //尺寸字段名
        private string m_fColorField = "";       //颜色字段名

        /// <summary>
        /// Joins the value parts of a class key; the same string is given to the renderer as
        /// FieldDelimiter, so the keys built here match the ones it builds from each feature.
        /// </summary>
        private string m_sFieldDelimiter = "_";  //字段分隔符
        
        public btnRepStyleLine()
        {
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // Polled by the framework so the button is enabled only while the focus map has at
            // least one layer.
            Enabled = pMap.LayerCount > 0;
        }
    }
}
