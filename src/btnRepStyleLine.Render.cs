/*
 * Restyles the valid, visible polyline layers of the focused map with a unique value renderer
 * keyed on a style field and, optionally, size and colour fields. OnClick takes the field names
 * from a dialog, stores them in the class's fields, holds map drawing and events, and calls
 * RenderAllLayersStyle. That method hands each polyline layer to RenderPolylineLayerWithStyle.
 * RenderPolylineLayerWithStyle scans the features and makes one class per distinct key. It takes
 * each class's symbol from the style gallery under the name MatchArcGISSymbolName gives, or falls
 * back to a plain line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ArcMapUI;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;

namespace GalvaLin
{
    public partial class btnRepStyleLine : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// Symbol-name tables taken from pubMap, one per gallery class. The dialog receives all
        /// three, and MatchArcGISSymbolName reads them to turn a style value into a gallery symbol
        /// name.
        /// </summary>
        Dictionary<string, string> dicMarkSymbol = pubMap.dicMarkSymbol;
        Dictionary<string, string> dicLineSymbol = pubMap.dicLineSymbol;
        Dictionary<string, string> dicFillSymbol = pubMap.dicFillSymbol;

        /// <summary>
        /// Returns at once when the map has no layers. The restyle runs only when the dialog closes
        /// with OK, and the dialog is disposed either way.
        /// </summary>
        protected override void OnClick()
        {
            // 读取当前地图实例，如果为 0 直接返回
            IMap pMap = ArcMap.Document.FocusMap;
            // 如果地图内图层个数为 0 直接返回
            if (pMap.LayerCount <= 0)
                return;

            DlgRepStyleLine dlgRepStyleLine = new DlgRepStyleLine(dicMarkSymbol, dicLineSymbol, dicFillSymbol);
            if (dlgRepStyleLine.ShowDialog() == DialogResult.OK)
            {
                // 读取状态栏
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置图层样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                //禁止重画
                // Drawing and events stay held while all layers are restyled. Both are released
                // before refresh, so the map redraws once instead of once per layer.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);

                // The render methods read the field names from these fields, not from the dialog,
                // so they must be set before RenderAllLayersStyle. An empty size or colour box
                // leaves that field out of the key.
                m_fStyleName = dlgRepStyleLine.tbFieldStyle.Text;
                m_fSizeField = dlgRepStyleLine.cmbSize.Text;
                m_fColorField = dlgRepStyleLine.cmbColor.Text;

                RenderAllLayersStyle(pMap);

                //允许重画
                pMap.DelayEvents(false);
                pMap.DelayDrawing(false);

                // 在ArcMap目录面板显示结果
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();

                //恢复状态栏
                pStatusBar.PlayProgressAnimation(false);
                pStatusBar.ProgressAnimation.Hide();
                pStatusBar.set_Message(0, "完成样式配置");
            }
            dlgRepStyleLine.Dispose();
        }

        /// <summary>
        /// 匹配ArcGIS系统符号名称
        /// </summary>
        /// <param name="sGalleryClassName"></param>
        /// <param name="sMapGISName"></param>
        /// <returns></returns>
        string MatchArcGISSymbolName(string sGalleryClassName, string sMapGISName)
        {
            // Starts empty. A gallery class other than the three below keeps it empty, and a
            // TryGetValue miss sets it to null, so both return the input unchanged. For example, a
            // style name missing from dicLineSymbol is looked up in the gallery under its own
            // text.
            string sArcGisName = string.Empty;
            // 标记
            if (sGalleryClassName == "Marker Symbols")
                dicMarkSymbol.TryGetValue(sMapGISName, out sArcGisName);
            // 线
            else if (sGalleryClassName == "Line Symbols")
                dicLineSymbol.TryGetValue(sMapGISName, out sArcGisName);
            // 面
            else if (sGalleryClassName == "Fill Symbols")
                dicFillSymbol.TryGetValue(sMapGISName, out sArcGisName);

            // 映射不到就直接返回原始名称
            if (string.IsNullOrEmpty(sArcGisName))
                sArcGisName = sMapGISName;
            return sArcGisName;
        }

        /// <summary>
        /// Returns false and leaves the layer alone when the style field is absent. Otherwise it
        /// replaces the renderer and returns true, even if the scan stopped on an exception.
        /// </summary>
        bool RenderPolylineLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            //检查是否有图例字段
            int fStyle = pGFLyr.FeatureClass.FindField(m_fStyleName);
            if (fStyle == -1 )
                return false;
            // An empty name from the dialog and a name the class lacks both give -1, which drops
            // that field from the renderer and the key.
            int fSize = (m_fSizeField.Length > 0) ? pGFLyr.FeatureClass.FindField(m_fSizeField) : -1;
            int fColor = (m_fColorField.Length > 0) ? pGFLyr.FeatureClass.FindField(m_fColorField) : -1;

            //定义模板符号
            // Fallback symbol, a 1-point solid line, used when the gallery has no symbol of the
            // mapped name.
            IRgbColor pRgbColor = new RgbColorClass();
            pRgbColor.RGB = 255;
            ISimpleLineSymbol pSLS = new SimpleLineSymbolClass();
            pSLS.Style = esriSimpleLineStyle.esriSLSSolid;
            pSLS.Width = 1.0;
            pSLS.Color = pRgbColor as IColor;

            //按样式创建一个独立值渲染器
            IUniqueValueRenderer pUV_Rend = new UniqueValueRendererClass();
            // FieldCount must be set before set_Field. Fields take indices in the fixed order
            // style, size, colour, skipping absent ones, and the key below joins values in that
            // same order. With all three, style A, size 0.5 and colour 255 give A, the delimiter,
            // 0.5, the delimiter, then 255.
            int nFieldCount = 1;
            if (-1 != fSize) nFieldCount++;
            if (-1 != fColor) nFieldCount++;
            pUV_Rend.FieldCount = nFieldCount;
            pUV_Rend.FieldDelimiter = m_sFieldDelimiter;
            pUV_Rend.UseDefaultSymbol = false;
            nFieldCount = 0;
            pUV_Rend.set_Field(nFieldCount, m_fStyleName);
            if (-1 != fSize)
            {
                nFieldCount++;
                pUV_Rend.set_Field(nFieldCount, m_fSizeField);
            }
            if (-1 != fColor)
            {
                nFieldCount++;
                pUV_Rend.set_Field(nFieldCount, m_fColorField);
            }

            // 确认是否已经添加过参数
            bool bValueValid = false;
            // 搜索图层SHP中匹配关键字样式的Feature
            IFeature pFeat = null;
            string sValueKeyTMP = string.Empty;
            // This is a recycling cursor, which refills one feature object on each NextFeature, so
            // every value is read before the loop advances. The cursor is released in finally.
            IFeatureCursor pFeatCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeat = pFeatCursor.NextFeature()) != null)
                {
                    // Checked before each feature, so at most 1001 classes are made; later
                    // features with a new key get no symbol because UseDefaultSymbol is false.
                    if (1000 < pUV_Rend.ValueCount) break;        //分类个数超过最大软件限制

                    // 拼接关键参数作为字典主键
                    string sLineStyle = Convert.ToString(pFeat.get_Value(fStyle));
                    sValueKeyTMP = sLineStyle;
                    if (fSize != -1)
                    {
                        // The size goes into the key as the renderer's own text of the value. For
                        // example, 0.5 becomes "0.5", and 0 becomes "0".
                        string sSize = Convert.ToString(pFeat.get_Value(fSize));
                        sValueKeyTMP = sValueKeyTMP + pUV_Rend.FieldDelimiter + sSize;
                    }
                    if (fColor != -1)
                    {
                        string sColor = pFeat.get_Value(fColor).ToString();
                        sValueKeyTMP = sValueKeyTMP + pUV_Rend.FieldDelimiter + sColor;
                    }

                    // 遍历，确认是否已经添加过参数
                    bValueValid = false;
                    // Linear search over the classes added so far. A key already present keeps the
                    // symbol built for the first feature that carried it.
                    for (int iValue = 0; iValue < pUV_Rend.ValueCount; iValue++)
                    {
                        if (pUV_Rend.get_Value(iValue) == sValueKeyTMP)
                        {
                            bValueValid = true;
                            break;
                        }
                    }

                    // 若未存，添加至字典，映射Marker名称（MapGIS-->ArcGIS）
                    if (!bValueValid)
                    {
                        // Only the style value is mapped and looked up, not the whole key. Keys
                        // that differ only in size or colour therefore start from the same named
                        // gallery symbol before their width and colour are set.
                        string sArcGISStyleName = MatchArcGISSymbolName("Line Symbols", sLineStyle);
                        ISymbol pValSym = RepStyle.GetSymbol(pStyleGaller, "Line Symbols", sArcGISStyleName);
                        if (pValSym == null)
                        {
                            //   克隆单一符号
                            IClone pClone = pSLS as IClone;
                            pValSym = (ISymbol)pClone.Clone();
                        }

                        // A DBNull size keeps the width the symbol already has. Otherwise the
                        // value is scaled by 2.83464567 and clamped to 1 to 100. For example, 0.5
                        // gives about 1.42, 0.2 gives 0.57 and is raised to 1, and 40 gives 113.4
                        // and is cut to 100.
                        if (fSize != -1 && !Convert.IsDBNull(pFeat.get_Value(fSize)))
                        {
                            double dSize = Convert.ToDouble(pFeat.get_Value(fSize)) * 2.83464567;
                            if (dSize < 1)
                                dSize = 1;
                            if (dSize > 100)
                                dSize = 100;
                            (pValSym as ILineSymbol).Width = dSize;
                        }
                        // A null or non-numeric colour leaves the symbol's own colour.
                        int valColor;
                        if (fColor != -1 && int.TryParse(Convert.ToString(pFeat.get_Value(fColor)), out valColor))
                        {
                            (pValSym as ILineSymbol).Color = RepStyle.GetColor(valColor);
                        }
                        //   存储值类
                        pUV_Rend.AddValue(sValueKeyTMP, "", pValSym);
                    }
                }

            }
            catch (System.Exception ex)
            {
                // After a failure the renderer is still assigned below, holding the classes added
                // before it.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCursor);
            }

            // 设置图层渲染方式
            pGFLyr.Renderer = pUV_Rend as IFeatureRenderer;
            // Pairs the layer with the multi-field unique value property page, so its properties
            // dialog opens on this renderer.
            IRendererPropertyPage pRPP = new CombiUniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRPP.ClassID;

            return true;
        }

        void RenderAllLayersStyle(IMap pMap)
        {
            // 初始化ArcGIS多个样式实例
            IStyleGallery pStyleGaller = new StyleGalleryClass();
            // The gallery above serves every layer's lookups. This UID filters what get_Layers
            // returns, and true makes it search inside group layers.
            IUID dataLayerGuid = new UIDClass();
            dataLayerGuid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            // Counts layers that had the style field. A layer whose scan produced no classes still
            // counts.
            int nCountR = 0;
            //枚举出视图中，指定类别（可见，不可见）的图层
            IEnumLayer pEnumLyr = pMap.get_Layers((UID)dataLayerGuid, true);
            pEnumLyr.Reset();
            ILayer pLyr = null;
            while ((pLyr = pEnumLyr.Next()) != null)
            {
                //如果图层有效、可见
                IGeoFeatureLayer pGFLyr = pLyr as IGeoFeatureLayer;
                if ((pGFLyr.Valid) && (pGFLyr.Visible) && (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolyline))
                {
                    //设置符号化样式
                    if (RenderPolylineLayerWithStyle(pGFLyr, pStyleGaller))
                        nCountR++;
                }
            }

            // Shown only when no processed layer had the style field, which also covers a map with
            // no visible polyline layers.
            if (nCountR == 0)
                System.Windows.Forms.MessageBox.Show("所有可见图层中均未发现指定的图例名称字段[" + m_fStyleName + "]！", "Style符号化", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
