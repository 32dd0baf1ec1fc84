/*
 * Applies unique-value symbology to every valid, visible polygon layer of the focus map once the
 * dialog is confirmed. OnClick stores the chosen style and colour field names, suspends drawing
 * and events, and calls RenderAllLayersStyle, which hands each polygon layer to
 * RenderPolygonLayerWithStyle. That method reads every feature, makes one class per distinct style
 * value or style and colour pair, and gives each class a cloned solid fill whose colour can come
 * from the colour field. The stored names are read by the render methods, so they must be set
 * before those run.
 */
using System;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using GalvaLin.city;

using System.Windows.Forms;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.CartoUI;

using System.Runtime.InteropServices;

namespace GalvaLin
{
    public class btnRepStylePoly : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        private string m_fStyleName = "";        //样式字段名
        private string m_fColorField = "";       //颜色字段名

        /// <summary>
        /// Must equal the renderer's FieldDelimiter set below, or the keys built from features
        /// would not match the stored class values.
        /// </summary>
        private string m_sFieldDelimiter = "_";  //字段分隔符
        
        public btnRepStylePoly()
        {
        }

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) return;

            //显示界面
            DlgRepStylePoly dlg = new DlgRepStylePoly(pubMap.dicMarkSymbol, pubMap.dicLineSymbol, pubMap.dicFillSymbol);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //设置状态栏
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置图层样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                //禁止重画
                pMap.DelayDrawing(true);
                // Suspending both while renderers are swapped means one redraw at the end instead
                // of one per layer; they are turned back on in reverse order.
                pMap.DelayEvents(true);
                {
                    //设置样式
                    //初始submit参数  
                    m_fStyleName = dlg.tbFieldStyle.Text;
                    // Empty colour text leaves the colour field unused, since its Length is
                    // checked before the lookup.
                    m_fColorField = dlg.cmbColor.Text;                    
                        
                    //处理各面图层符号化样式
                    RenderAllLayersStyle(pMap);
                }
                //允许重画
                pMap.DelayEvents(false);
                pMap.DelayDrawing(false);

                //刷新
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();

                //恢复状态栏
                pStatusBar.PlayProgressAnimation(false);
                pStatusBar.ProgressAnimation.Hide();
                pStatusBar.set_Message(0, "完成样式配置");
            }
        }

        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // The framework polls this so the button is usable only when the focus map holds
            // layers.
            Enabled = pMap.LayerCount > 0;
        }

        /// <summary>
        /// 按图例字段指定的样式进行重分类渲染
        /// </summary>
        private bool RenderPolygonLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            //检查是否有图例字段
            int nStyleField = pGFLyr.FeatureClass.FindField(m_fStyleName);
            // Without the style field the layer keeps its renderer and does not count toward the
            // rendered total.
            if (-1 == nStyleField) return false;

            //检查是否有颜色字段
            int nColorField = 0 < m_fColorField.Length ? pGFLyr.FeatureClass.FindField(m_fColorField) : -1;
                                    
            //定义模板符号
            IRgbColor pRgbColor = new RgbColorClass();
            pRgbColor.RGB = 12708095;
            ISimpleFillSymbol pSimpleFillSymbol = new SimpleFillSymbol();
            pSimpleFillSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
            pSimpleFillSymbol.Color = pRgbColor;

            ISimpleLineSymbol pSimpleLineOutline = new SimpleLineSymbol();
            pSimpleLineOutline.Style = esriSimpleLineStyle.esriSLSSolid;
            // The outline keeps this template colour in every clone, even when the fill colour is
            // later taken from the field.
            pSimpleLineOutline.Width = 0d;
            pSimpleLineOutline.Color = pRgbColor;
            pSimpleFillSymbol.Outline = pSimpleLineOutline;



            //按样式创建一个独立值渲染器
            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRenderer();

            //指定使用的字段，带有字段分隔符号
            int nDealSummaryFields = 1;
            if (-1 != nColorField) nDealSummaryFields++;
            // Set before set_Field: 1 for the style field alone, 2 when the colour field is found.
            pUniqueValueRenderer.FieldCount = nDealSummaryFields;            //综合字段数
            pUniqueValueRenderer.FieldDelimiter = m_sFieldDelimiter;

            //   不使用默认符号
            pUniqueValueRenderer.UseDefaultSymbol = false;

            //  字段信息
            nDealSummaryFields = 0;
            // Style first, then colour, matching the order of parts in each key; e.g. style Forest
            // and colour 5 give the key "Forest_5".
            pUniqueValueRenderer.set_Field(nDealSummaryFields, m_fStyleName);
            if (-1 != nColorField)
            {
                nDealSummaryFields++;
                pUniqueValueRenderer.set_Field(nDealSummaryFields, m_fColorField);
            }
            
            //按图例描述分类
            bool bExist = false;
            IFeature pFeature = null;
            string sUniqueDesc = string.Empty;
            // Recycling cursor: values are read from the reused feature object immediately; the
            // cursor is released in finally even after a failure.
            IFeatureCursor pFeatureCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while (null != (pFeature = pFeatureCursor.NextFeature()))
                {
                    // Tested before each feature, so the renderer holds at most 1001 classes;
                    // later features with an unseen key are not drawn because UseDefaultSymbol is
                    // false.
                    if (1000 < pUniqueValueRenderer.ValueCount) break;        //分类个数超过最大软件限制

                    //  综合分类信息
                    //    1. 类型
                    string sStyleValue = System.Convert.ToString(pFeature.get_Value(nStyleField));
                    sUniqueDesc = sStyleValue;

                    if (-1 != nColorField)        //      有颜色字段
                    {
                        string sColorValue = System.Convert.ToString(pFeature.get_Value(nColorField));
                        sUniqueDesc += m_sFieldDelimiter + sColorValue;
                    }

                    //  查重
                    bExist = false;
                    // Compares against every class added so far, so a key already present adds
                    // nothing.
                    for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                    {
                        if (pUniqueValueRenderer.get_Value(i) == sUniqueDesc)
                        {
                            bExist = true;
                            break;
                        }
                    }

                    if (!bExist)         //      没有发现，则增加新值类
                    {
                        //   克隆单一符号   
                        IClone pClone = pSimpleFillSymbol as IClone;
                        // Cloning gives each class its own fill, so recolouring it leaves the
                        // template and other classes unchanged.
                        ISymbol pSymbol = (ISymbol)pClone.Clone();

                        //   设置模板符号色
                        if (-1 != nColorField)        //  按字段相应调整
                        {
                            // The key uses the colour value's text but the symbol uses its integer
                            // conversion; a value that fails to convert throws and stops the scan.
                            int iColorValue = System.Convert.ToInt32(pFeature.get_Value(nColorField));
                            IFillSymbol pFillSymbol = pSymbol as IFillSymbol;
                            pFillSymbol.Color = RepStyle.GetColor(iColorValue);
                        }

                        //   存储值类
                        pUniqueValueRenderer.AddValue(sUniqueDesc, "", pSymbol);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and the classes gathered before it are still assigned to
                // the layer.
                LogHelper.WriteLog(e.Message, e);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }

            //重设渲染器
            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;

            //修改渲染属性
            IRendererPropertyPage pRendererPropPage = new CombiUniqueValuePropertyPageClass();
            // Sets the layer's symbology property page to the one matching a renderer keyed on
            // several fields.
            pGFLyr.RendererPropertyPageClassID = pRendererPropPage.ClassID;

            return true;
        }

        /// <summary>
        /// 对所有面图层按指定字段符号化
        /// </summary>
        /// <param name="pMap">地图</param>
        private void RenderAllLayersStyle(IMap pMap)
        {
            IStyleGallery pStyleGaller = new StyleGalleryClass();
            IUID pUID = new UIDClass();
            pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int nSRLayers = 0;
            IEnumLayer pEnumLayer = pMap.get_Layers((UID)pUID, true);
            pEnumLayer.Reset();
            ILayer pLayer = null;
            while (null != (pLayer = pEnumLayer.Next()))
            {
                //如果图层有效、可见
                IGeoFeatureLayer pGeoFeatureLayer = pLayer as IGeoFeatureLayer;

                // Only valid, visible polygon layers are processed; every other layer is left as
                // it was.
                if (pGeoFeatureLayer.Valid && pGeoFeatureLayer.Visible && (pGeoFeatureLayer.FeatureClass as IFeatureClass).ShapeType == esriGeometryType.esriGeometryPolygon)
                {                    
                    //设置符号化样式
                    if (RenderPolygonLayerWithStyle(pGeoFeatureLayer, pStyleGaller))
                    {
                        nSRLayers++;
                    }
                }
            }
            // Appears only when no layer was rendered: no valid visible polygon layer, or none
            // carrying the style field.
            if (0 == nSRLayers) MessageBox.Show("所有可见图层中均未发现指定的图例名称字段[" + m_fStyleName + "]！",
                "Style符号化", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
