/*
 * Clears the three symbol dictionaries held by pubMap when its button is clicked while the focus
 * map has layers. Also holds routines that write each feature's rendered marker size into an
 * attribute field. SaveAllLayersProperty walks the map's layers through a UID filter, passes each
 * valid, visible layer to SaveSymbolProperty and counts the calls that return true.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;

namespace GalvaLin
{
    public class btnRepProperty : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnRepProperty()
        {
        }

        /// <summary>
        /// Only the three dictionaries are emptied; no layer or renderer is changed. With an empty
        /// focus map nothing happens.
        /// </summary>
        protected override void OnClick()
        {
            ESRI.ArcGIS.Carto.IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) return;
            
            //清理缓存词典
            pubMap.dicMarkSymbol.Clear();
            pubMap.dicLineSymbol.Clear();
            pubMap.dicFillSymbol.Clear();
        }

        protected override void OnUpdate()
        {
            ESRI.ArcGIS.Carto.IMap pMap = ArcMap.Document.FocusMap;
            Enabled = pMap.LayerCount > 0;
        }

        #region 符号化参数
        /// <summary>
        /// Walks every feature of the layer, asks the renderer which symbol draws it and, for
        /// marker symbols, puts the symbol's size into the size field. Returns false for a null
        /// layer or on any exception, which is logged; otherwise returns true, even when the size
        /// field is absent.
        /// A layer without the code field gives false before any feature is read.
        /// </summary>
        private bool SaveSymbolProperty(ESRI.ArcGIS.Carto.IGeoFeatureLayer pGeoLyr, string sRepField, string sSizeField, string sColorField, string sRotateField)
        {
            if (pGeoLyr == null) return false;
            //判断当前图层是否具备相应的符号化字段
            int iFldRepCode = pGeoLyr.FeatureClass.FindField(sRepField);
            if (iFldRepCode == -1) return false;
            // FindField returns -1 for a missing field, and the size check below relies on that to
            // skip writing.
            int iFldSize = pGeoLyr.FeatureClass.FindField(sSizeField);
            int iFldColor = pGeoLyr.FeatureClass.FindField(sColorField);
            int iFldRotate = pGeoLyr.FeatureClass.FindField(sRotateField);

            ESRI.ArcGIS.Geodatabase.IFeatureClass pFeatureClass = pGeoLyr.FeatureClass;
            // A null filter returns all features. The true argument asks for a recycling cursor,
            // so pFeature is only valid until the next NextFeature call.
            ESRI.ArcGIS.Geodatabase.IFeatureCursor pFeatureCursor = pFeatureClass.Search(null, true); //查询

            ESRI.ArcGIS.Geodatabase.IFeature pFeature = null;
            try
            {
                pFeature = pFeatureCursor.NextFeature();
                while (pFeature != null)
                {
                    // Takes the symbol the current renderer would draw for this feature.
                    IFeatureRenderer pRender = pGeoLyr.Renderer;

                    ISymbol pSymbol = pRender.get_SymbolByFeature(pFeature);
                    //获得各要素的大小值及其中标识大小的属性值
                    if (pSymbol is IMarkerSymbol)
                    {
                        IMarkerSymbol pMarkerSymbol = pSymbol as IMarkerSymbol;
                        // Only marker sizes are written, and only if the size field exists;
                        // colour and rotation fields are looked up but unused.
                        if (iFldSize >= 0)
                        {
                            double dblSize = pMarkerSymbol.Size;
                            pFeature.set_Value(iFldSize, dblSize);
                            pFeature.Store();
                        }
                    }

                    pFeature = pFeatureCursor.NextFeature();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                // Released in finally so the cursor is freed both at the normal end and after an
                // exception.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
            return true;

        }
        private void SaveAllLayersProperty(ESRI.ArcGIS.Carto.IMap pMap, string sRepField, string sSizeField, string sColorField, string sRotateField)
        {
            ESRI.ArcGIS.esriSystem.UID pUID = new ESRI.ArcGIS.esriSystem.UIDClass();
            pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int iSymbolLyrCount = 0; //地图中符号化参数字段中至少包含参数列字段REP的图层数量
            ESRI.ArcGIS.Carto.IEnumLayer pLayers = pMap.get_Layers(pUID, true);
            pLayers.Reset();
            ESRI.ArcGIS.Carto.ILayer pLayer = null;
            while ((pLayer = pLayers.Next()) != null)
            {
                ESRI.ArcGIS.Carto.IGeoFeatureLayer pGFLyr = pLayer as ESRI.ArcGIS.Carto.IGeoFeatureLayer;
                // Layers that pass this check count only when they have the code field.
                if (pGFLyr.Valid && pGFLyr.Visible)
                {
                    if (SaveSymbolProperty(pGFLyr, sRepField, sSizeField, sColorField, sRotateField))
                    {
                        iSymbolLyrCount++;
                    }
                }
            }

            // Shown only when no valid, visible layer returned true from SaveSymbolProperty.
            if (iSymbolLyrCount == 0)
            {
                MessageBox.Show("所有可见图层中均未发现指定的参数编码字段[" + sRepField + "]！", "编码符号化", MessageBoxButtons.OK, MessageBoxIcon.Information);
                System.Diagnostics.Process.Start("http://www.product-site.example");
            }
        }
        #endregion

    }
}
