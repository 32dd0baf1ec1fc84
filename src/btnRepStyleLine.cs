/*
 * Applies unique-value symbology to every valid, visible polyline layer of the focus map once the
 * dialog is confirmed. OnClick stores the chosen style, colour and size field names in the
 * instance fields, suspends drawing and calls RenderAllLayersStyle, which passes each polyline
 * layer to RenderPolylineLayerWithStyle. That method scans every feature, makes one class per
 * distinct combination of field values joined by the delimiter, and gives each class a cloned red
 * solid line whose colour and width can come from the fields. The render methods read the stored
 * names directly, so these must be set before they run.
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

namespace GalvaLin
{
    public class btnRepStyleLine : ESRI.ArcGIS.Desktop.AddIns.Button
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

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) return;

            //显示界面
            DlgRepStyleLine dlg = new DlgRepStyleLine(pubMap.dicMarkSymbol, pubMap.dicLineSymbol, pubMap.dicFillSymbol);
            // On cancel nothing changes; the field names are read only after OK.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //设置状态栏
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置图层样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                //禁止重画
                pMap.DelayDrawing(true);
                // Drawing and events stay suspended while renderers are replaced on all layers, so
                // the map redraws once at the end; both are switched back on in reverse order
                // below.
                pMap.DelayEvents(true);
                {
                    //设置样式
                    //初始submit参数   
                    m_fStyleName = dlg.tbFieldStyle.Text;
                    // An empty size or colour text means that field is not used, because the
                    // render method checks Length before looking it up.
                    m_fSizeField = dlg.cmbSize.Text;
                    m_fColorField = dlg.cmbColor.Text;

                    //处理各线图层符号化样式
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
            // Polled by the framework so the button is enabled only while the focus map has at
            // least one layer.
            Enabled = pMap.LayerCount > 0;
        }

        /// <summary>
        /// 按图例字段指定的样式进行重分类渲染
        /// </summary>
        private bool RenderPolylineLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            //检查是否有图例字段           
            int nStyleField = pGFLyr.FeatureClass.FindField(m_fStyleName);
            // A layer without the style field keeps its current renderer and is not counted as
            // rendered.
            if (-1 == nStyleField) return false;

            //检查是否有颜色和尺寸字段
            int nColorField = 0 < m_fColorField.Length ? pGFLyr.FeatureClass.FindField(m_fColorField) : -1;
            // A named field that this layer lacks also gives -1 and is then ignored, so the layer
            // is classed on fewer fields.
            int nSizeField = 0 < m_fSizeField.Length ? pGFLyr.FeatureClass.FindField(m_fSizeField) : -1;

            //定义模板符号
            IRgbColor pRgbColor = new RgbColor();
            pRgbColor.RGB = 255;                                    //红色
            // Every new class gets a clone of this template, so setting colour or width on one
            // class never alters another.
            ISimpleLineSymbol pSimpleLine = new SimpleLineSymbol();
            pSimpleLine.Style = esriSimpleLineStyle.esriSLSSolid;
            pSimpleLine.Width = 1;
            pSimpleLine.Color = pRgbColor;

            //按样式创建一个独立值渲染器
            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRenderer();

            //指定使用的字段，带有字段分隔符号
            int nDealSummaryFields = 1;            //默认
            if (-1 != nSizeField) nDealSummaryFields++;
            if (-1 != nColorField) nDealSummaryFields++;
            pUniqueValueRenderer.FieldCount = nDealSummaryFields;            //综合字段数
            pUniqueValueRenderer.FieldDelimiter = m_sFieldDelimiter;

            //   不使用默认符号
            pUniqueValueRenderer.UseDefaultSymbol = false;

            //  字段信息
            nDealSummaryFields = 0;
            // Field order is style, colour, size, the same order the key parts are joined below;
            // e.g. style Road, colour 3, size 0.5 gives the key "Road_3_.5".
            pUniqueValueRenderer.set_Field(nDealSummaryFields, m_fStyleName);
            if (-1 != nColorField)
            {
                nDealSummaryFields++;
                pUniqueValueRenderer.set_Field(nDealSummaryFields, m_fColorField);
            }
            if (-1 != nSizeField)
            {
                nDealSummaryFields++;
                pUniqueValueRenderer.set_Field(nDealSummaryFields, m_fSizeField);
            }
            
            //按图例描述分类
            bool bExist = false;
            IFeature pFeature = null;
            string sUniqueDesc = string.Empty;
            // With a recycling cursor the same feature object comes back on each call, so its
            // values are read at once and not kept.
            IFeatureCursor pFeatureCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while (null != (pFeature = pFeatureCursor.NextFeature()))
                {
                    // Checked before each feature, so at most 1001 classes are made; later
                    // features with a new key get no symbol because UseDefaultSymbol is false.
                    if (1000 < pUniqueValueRenderer.ValueCount) break;        //分类个数超过最大软件限制

                    //  综合分类信息
                    //    1. 类型
                    string sStyleValue = System.Convert.ToString(pFeature.get_Value(nStyleField));
                    sUniqueDesc = sStyleValue;

                    //    2. 颜色
                    if (-1 != nColorField)        //      有颜色字段
                    {
                        string sColorValue = pFeature.get_Value(nColorField).ToString();
                        sUniqueDesc += m_sFieldDelimiter + sColorValue;
                    }

                    //    3. 尺寸
                    if (-1 != nSizeField)        //      有尺寸字段
                    {
                        // The custom format drops trailing zeros and the leading zero: 2.0 gives
                        // "2", 0.5 gives ".5", and 0 gives an empty part.
                        string sSizeValue = string.Format("{0:####.####}", pFeature.get_Value(nSizeField));
                        sUniqueDesc += m_sFieldDelimiter + sSizeValue;
                    }

                    //  查重
                    bExist = false;
                    // Linear search over the classes added so far, so the scan costs roughly
                    // features times classes comparisons.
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
                        IClone pClone = pSimpleLine as IClone;
                        ISymbol pSymbol = (ISymbol)pClone.Clone();

                        //   设置模板符号色符号尺寸
                        if (-1 != nColorField)        //  按字段相应调整
                        {
                            // The key holds the colour value's text, while the symbol uses the
                            // value converted to an integer; a value that will not convert throws
                            // and ends the scan.
                            int iColorValue = System.Convert.ToInt32(pFeature.get_Value(nColorField));
                            ILineSymbol pLineSymbol = pSymbol as ILineSymbol;
                            pLineSymbol.Color = RepStyle.GetColor(iColorValue);
                        }

                        if (-1 != nSizeField)         //按字段相应调整
                        {
                            // Worked values: 0.2 gives 0.567 and is raised to 1; 0.5 gives about
                            // 1.42; 50 gives about 141.7 and is lowered to 100.
                            double dSizeValue = 2.83464567 * System.Convert.ToDouble(pFeature.get_Value(nSizeField));     //从毫米转换为DTP point单位   
                            if (dSizeValue < 1d) dSizeValue = 1d;                              //限定符号尺寸区间
                            if (dSizeValue > 100d) dSizeValue = 100d;
                            ILineSymbol pLineSymbol = pSymbol as ILineSymbol;
                            pLineSymbol.Width = dSizeValue;
                        }

                        //   存储值类
                        pUniqueValueRenderer.AddValue(sUniqueDesc, "", pSymbol);
                    }
                }
            }
            catch (Exception e)
            {
                // After a logged failure the classes collected so far are still assigned to the
                // layer below.
                LogHelper.WriteLog(e.Message, e);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }

            //重设渲染器
            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;

            //修改渲染属性
            //    渲染机制
            IRendererPropertyPage pRendererPropPage = new CombiUniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRendererPropPage.ClassID;

            return true;
        }

        /// <summary>
        /// 对所有线图层按指定字段符号化
        /// </summary>
        /// <param name="pMap">地图</param>
        private void RenderAllLayersStyle(IMap pMap)
        {
            IStyleGallery pStyleGaller = new StyleGalleryClass();
            IUID pUID = new UIDClass();
            // Layers are enumerated by this interface id; the true argument makes the enumeration
            // include layers inside group layers.
            pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int nSRLayers = 0;
            IEnumLayer pEnumLayer = pMap.get_Layers((UID)pUID, true);
            pEnumLayer.Reset();
            ILayer pLayer = null;
            while (null != (pLayer = pEnumLayer.Next()))
            {
                //如果图层有效、可见
                IGeoFeatureLayer pGeoFeatureLayer = pLayer as IGeoFeatureLayer;

                if (pGeoFeatureLayer.Valid && pGeoFeatureLayer.Visible && (pGeoFeatureLayer.FeatureClass as IFeatureClass).ShapeType == esriGeometryType.esriGeometryPolyline)
                {                    
                    //设置符号化样式
                    if (RenderPolylineLayerWithStyle(pGeoFeatureLayer, pStyleGaller))
                    {
                        nSRLayers++;
                    }
                }
            }
            // Shown only when no layer was rendered, whether because no valid visible polyline
            // layer exists or because none has the style field.
            if (0 == nSRLayers) MessageBox.Show("所有可见图层中均未发现指定的图例名称字段[" + m_fStyleName + "]！",
                "Style符号化", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
