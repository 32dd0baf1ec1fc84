/*
 * ArcMap add-in button that symbolizes every valid, visible point layer in the focus map with a
 * unique value renderer. OnClick shows DlgRepStylePoint, copies its field names into the m_f
 * fields, then calls RenderAllLayersStyle while map drawing and events are delayed.
 * RenderAllLayersStyle hands each qualifying layer to RenderPointLayerWithStyle. That method
 * builds one class per distinct style/size/colour key and takes each class's symbol from the style
 * gallery by a name mapped through the pubMap dictionaries, falling back to a black square.
 * Rotation uses the mode that DlgRepAvl stores in pubMap.Type_Rotation.
 */
using System;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Desktop.AddIns;
using System.Collections.Generic;

namespace GalvaLin
{
    public class btnRepStylePoint : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// Field names copied from the dialog on each click and read by the render methods, so they
        /// must be set before RenderAllLayersStyle runs.
        /// </summary>
        private string m_fStyleName = "";
        private string m_fSizeField = "";
        private string m_fColorField = "";
        private string m_fRotateField = "";
        /// <summary>
        /// Joins the style, size and colour values into one key, matching the renderer's
        /// FieldDelimiter.
        /// </summary>
        private string m_sFieldDelimiter = "_";

        //http://help.arcgis.com/en/arcgisdesktop/10.0/help/index.html#//004p00000241000000.htm
        //http://webhelp.esri.com/arcgisengine/9.3/index.htm#geodatabase/Unique_value_renderers.htm
        //http://webhelp.esri.com/arcgisengine/9.3/index.htm#cartography/Updating_the_renderer_from_code.htm
        Dictionary<string, string> dicMarkSymbol = pubMap.dicMarkSymbol;
       

        Dictionary<string, string> dicLineSymbol = pubMap.dicLineSymbol;
        Dictionary<string, string> dicFillSymbol = pubMap.dicFillSymbol;

        public btnRepStylePoint()
        {

        }

        /// <summary>
        /// Nothing happens when the map has no layers. The dialog is disposed whether it returned
        /// OK or not.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) return;

            DlgRepStylePoint dlg = new DlgRepStylePoint(dicMarkSymbol, dicLineSymbol, dicFillSymbol);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置图层样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                // Drawing and events are held while renderers are replaced, then released before
                // the contents and view are refreshed.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);

                m_fStyleName = dlg.tbFieldStyle.Text;
                m_fSizeField = dlg.cmbSize.Text;
                m_fColorField = dlg.cmbColor.Text;
                m_fRotateField = dlg.cmbFieldAngle.Text;

                //渲染按照图层进行
                RenderAllLayersStyle(pMap);

                pMap.DelayEvents(false);
                pMap.DelayDrawing(false);
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();

                pStatusBar.PlayProgressAnimation(false);
                pStatusBar.ProgressAnimation.Hide();
                pStatusBar.set_Message(0, "完成样式配置");
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Keeps the button disabled while the focus map has no layers.
        /// </summary>
        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            Enabled = pMap.LayerCount > 0;
        }
        /// <summary>
        /// Looks up sMapGISName in the dictionary for the gallery class. A missing key, an empty
        /// mapped name or an unknown class returns the input name, so "Line Symbols" with no entry
        /// for "X" yields "X".
        /// </summary>
        private string MatchArcGISSymbolName(string sGalleryClassName, string sMapGISName)
        {
            string sArcGISName = string.Empty;
            if (sGalleryClassName == "Marker Symbols")
            {
                dicMarkSymbol.TryGetValue(sMapGISName, out sArcGISName);
            }
            else if (sGalleryClassName == "Line Symbols")
            {
                dicLineSymbol.TryGetValue(sMapGISName, out sArcGISName);
            }
            else if (sGalleryClassName == "Fill Symbols")
            {
                dicFillSymbol.TryGetValue(sMapGISName, out sArcGISName);
            }

            //2010-5-31 若查不到同名符号且名称超过32个字符，将导致ArcMap Gallery.GetItem函数异常
            if (string.IsNullOrEmpty(sArcGISName))
            {
                sArcGISName = sMapGISName;
            }

            return sArcGISName;
        }
        /// <summary>
        /// Returns false only when the style field is absent, and the layer is then left untouched.
        /// Otherwise it builds and assigns a new renderer and returns true, even if the feature
        /// scan stopped on an exception.
        /// </summary>
        private bool RenderPointLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            int iIndex = -1;
            //获取渲染符号化字段索引位置
            iIndex = pGFLyr.FeatureClass.FindField(m_fStyleName);
            if (iIndex == -1)
            {
                return false;
            }

            //大小符号化字段索引
            int iSizeFieldIndex = -1;            
            // Empty size or colour names skip FindField; an index of -1 means that part is left
            // out of the key.
            if (m_fSizeField.Length > 0)
            {
                iSizeFieldIndex = pGFLyr.FeatureClass.FindField(m_fSizeField);
            }

            //颜色符号化字段索引
            int iColorFieldIndex = -1;
            if (m_fColorField.Length > 0)
            {
                iColorFieldIndex = pGFLyr.FeatureClass.FindField(m_fColorField);
            }

            // RGB 0 gives black for the default square, size 5.
            IRgbColor pNewColor = new RgbColorClass();
            pNewColor.RGB = 0;

            //创建默认简单标记符号，设置其大小、颜色等属性           
            ISimpleMarkerSymbol pDefSMS = new SimpleMarkerSymbolClass();
            pDefSMS.Style = esriSimpleMarkerStyle.esriSMSSquare;
            pDefSMS.Size = 5;
            pDefSMS.Color = pNewColor;

            //创建唯一值渲染设备
            IUniqueValueRenderer pUVRenderer = new UniqueValueRendererClass();
            //大小、颜色等符号化字段
            int iRenderFieldCnt = 1;
            // The field count is one plus each optional field found. For example, with style and
            // colour fields present but no size field, FieldCount is 2, the fields are [style,
            // colour], and a key looks like "A_255".
            if (iSizeFieldIndex != -1)
            {
                iRenderFieldCnt = iRenderFieldCnt + 1;
            }
            if (iColorFieldIndex != -1)
            {
                iRenderFieldCnt = iRenderFieldCnt + 1;
            }
            pUVRenderer.FieldCount = iRenderFieldCnt;
            pUVRenderer.FieldDelimiter = m_sFieldDelimiter;
            pUVRenderer.UseDefaultSymbol = false;

            // The counter is reused as the field index, so the fields are added in the same order
            // as the key parts built below.
            iRenderFieldCnt = 0;
            //设置渲染字段名称，符号库样式名称
            pUVRenderer.set_Field(iRenderFieldCnt, m_fStyleName);

            //大小符号化字段名称           
            if (iSizeFieldIndex != -1)
            {
                iRenderFieldCnt = iRenderFieldCnt + 1;
                pUVRenderer.set_Field(iRenderFieldCnt, m_fSizeField);
            }

            //颜色符号化字段名称
            if (iColorFieldIndex != -1)
            {
                iRenderFieldCnt = iRenderFieldCnt + 1;
                pUVRenderer.set_Field(iRenderFieldCnt, m_fColorField);
            }

            bool bUnique = false;
            IFeature pFeature = null;
            string sUniqueValue = string.Empty;
            //遍历该点图层要素，对渲染（符号化）字段进行提取，获取唯一值，创建唯一值符号
            IFeatureCursor pFeatureCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeature = pFeatureCursor.NextFeature()) != null)
                {
                    // The check runs before a value is added, so scanning stops once 1001 classes
                    // exist.
                    if (pUVRenderer.ValueCount > 1000)
                    {
                        break;
                    }

                    //获取渲染（符号化）字段值
                    string sValue = Convert.ToString(pFeature.get_Value(iIndex));
                    sUniqueValue = sValue;
                    //大小、颜色等渲染字段值                    
                    if (iSizeFieldIndex != -1)
                    {
                        // As the renderer reads it, 2.50 gives "2.5" and 0.5 gives "0.5"; that text goes into the
                        // unique value key.
                        string sFieldSizeV = Convert.ToString(pFeature.get_Value(iSizeFieldIndex));
                        sUniqueValue = sUniqueValue + pUVRenderer.FieldDelimiter + sFieldSizeV;
                    }
                    if (iColorFieldIndex != -1)
                    {
                        string sFieldColorV = Convert.ToString(pFeature.get_Value(iColorFieldIndex));
                        sUniqueValue = sUniqueValue + pUVRenderer.FieldDelimiter + sFieldColorV;
                    }

                    // The flag is true when the key is already in the renderer. This linear search
                    // means the first feature with a key decides that class's symbol.
                    bUnique = false;
                    //检查渲染字段的唯一值列表
                    for (int i = 0; i < pUVRenderer.ValueCount; i++)
                    {
                        if (pUVRenderer.get_Value(i) == sUniqueValue)
                        {
                            bUnique = true;
                            break;
                        }
                    }

                    //增加渲染字段的唯一值和符号
                    if (!bUnique)
                    {
                        // The gallery lookup uses only the style value, not the combined key.
                        string sMatchName = MatchArcGISSymbolName("Marker Symbols", sValue);
                        ISymbol pSymbol = RepStyle.GetSymbol(pStyleGaller, "Marker Symbols", sMatchName);
                        //从符号库中未找到指定符号图例，需要创建
                        if (pSymbol == null)
                        {
                            // Cloning keeps the size and colour changes below off the shared
                            // default symbol.
                            pSymbol = ((ISymbol)pDefSMS as IClone).Clone() as ISymbol;
                        }

                        if (iSizeFieldIndex != -1 && !Convert.IsDBNull(pFeature.get_Value(iSizeFieldIndex)))
                        {
                            // The field value is scaled and then clamped to between 1 and 100: 5
                            // gives 14.17, 0.2 gives 0.567 and becomes 1, and 40 gives 113.4 and
                            // becomes 100.
                            double dSize = Convert.ToDouble(pFeature.get_Value(iSizeFieldIndex)) * 2.83464567;
                            if (dSize < 1.0)
                            {
                                dSize = 1.0;
                            }
                            //ESRI控件上限不超过100
                            if (dSize > 100)
                            {
                                dSize = 100;
                            }
                            IMarkerSymbol pMarkSym = pSymbol as IMarkerSymbol;
                            pMarkSym.Size = dSize;
                        }

                        // A null size, or a null or non-numeric colour, leaves the symbol's own.
                        int iColorRgb;
                        if (iColorFieldIndex != -1 && int.TryParse(Convert.ToString(pFeature.get_Value(iColorFieldIndex)), out iColorRgb))
                        {
                            //渲染字段为颜色，该rgb值为颜色字面值，经计算求得
                            IMarkerSymbol pMarkSym = pSymbol as IMarkerSymbol;
                            //将ArcView颜色值转换为ArcMap值
                            pMarkSym.Color = RepStyle.GetColor(iColorRgb);
                        }

                        //ESRI渲染对象增加符号化唯一值列表
                        pUVRenderer.AddValue(sUniqueValue, "", pSymbol);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the scan with a message; the classes already added are still
                // applied below.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                // The finally block releases the cursor even when the scan fails.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }            

            // Rotation is set only for point layers whose rotation field exists, using the mode
            // held in pubMap.Type_Rotation.
            if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint && m_fRotateField.Length > 0)
            {
                IRotationRenderer pRotationrenderer = pUVRenderer as IRotationRenderer;
                if (pRotationrenderer != null && m_fRotateField.Length > 0 && pGFLyr.FeatureClass.FindField(m_fRotateField) >= 0)
                {
                    pRotationrenderer.RotationType = pubMap.Type_Rotation;
                    pRotationrenderer.RotationField = m_fRotateField;
                }
            }

            //2010-6-2 renderer在配置完成后添加到图层
            pGFLyr.Renderer = pUVRenderer as IFeatureRenderer;
            //2010-5-31 渲染窗口切换到符号形式
            IRendererPropertyPage pRendererPage = new CombiUniqueValuePropertyPageClass();            
            // Points the layer's property page at the combined unique value page.
            pGFLyr.RendererPropertyPageClassID = pRendererPage.ClassID;

            return true;
        }

        /// <summary>
        /// Counts the layers that RenderPointLayerWithStyle accepts, and shows a message naming the
        /// style field when none accept.
        /// </summary>
        private void RenderAllLayersStyle(IMap pMap)
        {
            //获取符号库
            StyleGallery pStyleGallery = new StyleGalleryClass();
            IStyleGallery pStyGal = pStyleGallery as IStyleGallery;

            //IGeoFeatureLayer接口ID
            ESRI.ArcGIS.esriSystem.IUID pGeoFeatLyrUID = new UIDClass();
            pGeoFeatLyrUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            //获取数据框中所有特定接口ID的图层
            int iRenderLayerCnt = 0;
            // The second argument true makes the enumeration recursive, so layers inside group
            // layers are included.
            IEnumLayer pEnumLyr = pMap.get_Layers((UID)pGeoFeatLyrUID, true);
            pEnumLyr.Reset();
            ILayer pLayer = null;
            while ((pLayer = pEnumLyr.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                //遍历有效图层、可见并且图层要素为点类型
                if (pGFLyr.Valid && pGFLyr.Visible && pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
                {
                    if (RenderPointLayerWithStyle(pGFLyr, pStyGal))
                    {
                        iRenderLayerCnt++;
                    }
                }
            }
            if (iRenderLayerCnt == 0)
            {
                System.Windows.Forms.MessageBox.Show("所有可见图层中均未发现指定的图例名称字段[" + m_fStyleName + "]！", "Style符号化",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
    }
}
