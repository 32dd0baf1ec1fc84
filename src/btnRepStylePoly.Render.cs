/*
 * Restyles the valid, visible polygon layers of the focused map with a unique value renderer keyed
 * on a style field and, optionally, a colour field. OnClick takes the two field names from a
 * dialog, holds map drawing and events, and passes the map to RenderAllLayersStyle. That method
 * hands each polygon layer to RenderPolygonLayerWithStyle. RenderPolygonLayerWithStyle scans the
 * features and makes one class per distinct key. It looks up a fill symbol in the style gallery
 * under the name MatchArcGISSymbolName gives, or falls back to a solid fill.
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
    public partial class btnRepStylePoly : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// The pubMap name tables go to the dialog and are used for name mapping. During rendering
        /// only dicFillSymbol is consulted, because every lookup here passes Fill Symbols.
        /// </summary>
        Dictionary<string, string> dicMarkSymbol = pubMap.dicMarkSymbol;
        Dictionary<string, string> dicLineSymbol = pubMap.dicLineSymbol;
        Dictionary<string, string> dicFillSymbol = pubMap.dicFillSymbol;

        protected override void OnClick()
        {
            // 读取当前地图实例，如果为 0 直接返回
            IMap pMap = ArcMap.Document.FocusMap;
            // 如果地图内图层个数为 0 直接返回
            if (pMap.LayerCount <= 0)
                return;

            DlgRepStylePoly dlgRepStylePoly = new DlgRepStylePoly(dicMarkSymbol, dicLineSymbol, dicFillSymbol);
            // Cancelling skips all work, and the dialog is disposed after either outcome.
            if (dlgRepStylePoly.ShowDialog() == DialogResult.OK)
            {
                // 读取状态栏
                IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置图层样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);

                //禁止重画
                // Drawing and events stay held while all layers are restyled, so the map redraws
                // once at the end.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);

                // There is no size field here, so the key uses style and colour only. An empty
                // colour box means keys come from the style field alone.
                m_fStyleName = dlgRepStylePoly.tbFieldStyle.Text;
                m_fColorField = dlgRepStylePoly.cmbColor.Text;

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
            dlgRepStylePoly.Dispose();
        }

        /// <summary>
        /// 匹配ArcGIS系统符号名称
        /// </summary>
        /// <param name="sGalleryClassName"></param>
        /// <param name="sMapGISName"></param>
        /// <returns></returns>
        string MatchArcGISSymbolName(string sGalleryClassName, string sMapGISName)
        {
            // A miss leaves this null or empty, so the input name is returned. For example, a
            // style value with no entry in dicFillSymbol is searched in the gallery under its own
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
        /// Returns false without touching the layer when the style field is absent. Otherwise the
        /// layer gets the new renderer and true is returned, even after a failed scan.
        /// </summary>
        bool RenderPolygonLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            //检查是否有图例字段
            int fStyle = pGFLyr.FeatureClass.FindField(m_fStyleName);
            if (fStyle == -1)
                return false;
            // A value of -1, from an empty box or an unknown field, keeps the renderer to a single
            // field.
            int fColor = (m_fColorField.Length > 0) ? pGFLyr.FeatureClass.FindField(m_fColorField) : -1;

            //定义模板符号
            // Fallback solid fill, used when the gallery lacks the mapped symbol. Its outline has
            // width 0 and uses the fill color.
            IRgbColor pRgbColor = new RgbColorClass();
            pRgbColor.RGB = 0xC1E8FF;
            ISimpleFillSymbol pSFS = new SimpleFillSymbolClass();
            pSFS.Style = esriSimpleFillStyle.esriSFSSolid;
            pSFS.Color = pRgbColor as IColor;
            ISimpleLineSymbol pSLS = new SimpleLineSymbolClass();
            pSLS.Style = esriSimpleLineStyle.esriSLSSolid;
            pSLS.Width = 0.0;
            pSLS.Color = pRgbColor as IColor;
            pSFS.Outline = pSLS as ILineSymbol;

            //按样式创建一个独立值渲染器
            IUniqueValueRenderer pUV_Rend = new UniqueValueRendererClass();
            // The field count is fixed before the fields are assigned. Index 0 is the style field
            // and index 1 the colour field when present. Keys built below follow that order, so
            // style S with colour 3 gives S, the delimiter, then 3.
            int nFieldCount = 1;
            if (-1 != fColor) nFieldCount++;
            pUV_Rend.FieldCount = nFieldCount;
            pUV_Rend.FieldDelimiter = m_sFieldDelimiter;
            //   不使用默认符号
            pUV_Rend.UseDefaultSymbol = false;
            nFieldCount = 0;
            pUV_Rend.set_Field(nFieldCount, m_fStyleName);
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
            // The recycling cursor reuses one feature object, so style and colour are read before
            // the next NextFeature. The finally block releases the cursor whatever happens.
            IFeatureCursor pFeatCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeat = pFeatCursor.NextFeature()) != null)
                {
                    // Tested before each feature, so the renderer holds at most 1001 classes;
                    // later features with an unseen key are not drawn because UseDefaultSymbol is
                    // false.
                    if (1000 < pUV_Rend.ValueCount) break;        //分类个数超过最大软件限制

                    // 拼接关键参数作为字典主键
                    string sLineStyle = Convert.ToString(pFeat.get_Value(fStyle));
                    sValueKeyTMP = sLineStyle;
                    if (fColor != -1)
                    {
                        string sColor = Convert.ToString(pFeat.get_Value(fColor));
                        sValueKeyTMP = sValueKeyTMP + pUV_Rend.FieldDelimiter + sColor;
                    }

                    // 遍历，确认是否已经添加过参数
                    bValueValid = false;
                    // A key already present is skipped, so each class keeps the symbol made for
                    // the first feature carrying that key.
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
                        // The gallery is searched under the mapped style name only. Keys that
                        // differ by colour share that lookup and receive their colour afterwards.
                        string sArcGISStyleName = MatchArcGISSymbolName("Fill Symbols", sLineStyle);
                        ISymbol pValSym = RepStyle.GetSymbol(pStyleGaller, "Fill Symbols", sArcGISStyleName);
                        if (pValSym == null)
                        {
                            //   克隆单一符号
                            IClone pClone = pSFS as IClone;
                            pValSym = (ISymbol)pClone.Clone();
                        }

                        // A null or non-numeric colour leaves the symbol's own colour.
                        int valColor;
                        if (fColor != -1 && int.TryParse(Convert.ToString(pFeat.get_Value(fColor)), out valColor))
                        {
                            (pValSym as IFillSymbol).Color = RepStyle.GetColor(valColor);
                        }
                        //   存储值类
                        pUV_Rend.AddValue(sValueKeyTMP, "", pValSym);
                    }
                }

            }
            catch (System.Exception ex)
            {
                // After a failure the renderer keeps whatever classes were added so far, and it is
                // still assigned below.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCursor);
            }

            // 设置图层渲染方式
            pGFLyr.Renderer = pUV_Rend as IFeatureRenderer;
            // Pairs the layer with the multi-field unique value property page for its properties
            // dialog.
            IRendererPropertyPage pRPP = new CombiUniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRPP.ClassID;

            return true;
        }

        void RenderAllLayersStyle(IMap pMap)
        {
            // 初始化ArcGIS多个样式实例
            IStyleGallery pStyleGaller = new StyleGalleryClass();
            // The gallery above is shared by every polygon layer. This UID limits which layers
            // get_Layers returns, and true makes it search inside group layers.
            IUID dataLayerGuid = new UIDClass();
            dataLayerGuid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            // Counts layers that had the style field, whether or not their scan added classes.
            int nCountR = 0;
            //枚举出视图中，指定类别（可见，不可见）的图层
            IEnumLayer pEnumLyr = pMap.get_Layers((UID)dataLayerGuid, true);
            pEnumLyr.Reset();
            ILayer pLyr = null;
            while ((pLyr = pEnumLyr.Next()) != null)
            {
                //如果图层有效、可见
                IGeoFeatureLayer pGFLyr = pLyr as IGeoFeatureLayer;
                if ((pGFLyr.Valid) && (pGFLyr.Visible) && (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon))
                {
                    //设置符号化样式
                    if (RenderPolygonLayerWithStyle(pGFLyr, pStyleGaller))
                        nCountR++;
                }
            }

            // Shown only when no processed layer had the style field, which also covers a map with
            // no visible polygon layers.
            if (nCountR == 0)
                System.Windows.Forms.MessageBox.Show("所有可见图层中均未发现指定的图例名称字段[" + m_fStyleName + "]！", "Style符号化", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
