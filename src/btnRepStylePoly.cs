/*
 * Applies unique-value symbology to every valid, visible polygon layer of the focus map once the
 * dialog is confirmed. OnClick hands the dialog the shared symbol match rules, stores the chosen
 * style and colour field names, suspends drawing and events, and calls RenderAllLayersStyle, which
 * hands each polygon layer to RenderPolygonLayerWithStyle. That method reads every feature, makes
 * one class per distinct style value or style and colour pair, and gives each class the gallery
 * fill symbol whose name the style value matches through the rules, else a cloned solid fill; its
 * colour can come from the colour field. The stored names are read by the render methods, so they
 * must be set before those run.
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

using System.Runtime.InteropServices;

namespace GalvaLin
{
    public partial class btnRepStylePoly : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        private string m_fStyleName = "";        //样式字段名
        private string m_fColorField = "";       //颜色字段名

        /// <summary>
        /// Must equal the renderer's FieldDelimiter set in RenderPolygonLayerWithStyle, or the keys
        /// built from features would not match the stored class values.
        /// </summary>
        private string m_sFieldDelimiter = "_";  //字段分隔符
        
        public btnRepStylePoly()
        {
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // The framework polls this so the button is usable only when the focus map holds
            // layers.
            Enabled = pMap.LayerCount > 0;
        }
    }
}
