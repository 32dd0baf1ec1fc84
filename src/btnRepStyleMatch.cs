/*
 * Replaces the symbols in unique-value renderers on visible point, line and polygon layers with
 * style gallery symbols chosen through three code-to-name dictionaries. OnClick shows
 * DlgMatchSymbol with those dictionaries and then checks the license status. It then calls
 * RenderAllLayersStyle, which walks the qualifying layers and passes each one to the point, line
 * or polygon routine according to its shape type. Each routine turns every renderer value into a
 * code key, maps the key to a gallery name through MatchArcGISSymbolName and fetches that symbol
 * with GetSymbol. The keep-parameters flag is read from the dialog on each confirmed click and is
 * shared by all three routines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace GalvaLin
{
    public class btnRepStyleMatch : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// Code-to-gallery-name maps for marker, line and fill symbols. The same dictionary objects
        /// are passed to DlgMatchSymbol on every click, so their contents persist between clicks of
        /// this button. Whatever they hold when the dialog closes is what MatchArcGISSymbolName
        /// reads.
        /// They are pubMap's: shared with btnRepCode and the style legend buttons, emptied by 清理缓存.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> mdicMarkSymbol = pubMap.dicMarkSymbol; //标注基本符号映射字典
        private System.Collections.Generic.Dictionary<string, string> mdicLineSymbol = pubMap.dicLineSymbol; //线基本符号映射字段
        private System.Collections.Generic.Dictionary<string, string> mdicFillSymbol = pubMap.dicFillSymbol; //面基本符号映射字段

        /// <summary>
        /// When true, the matched gallery symbol takes over settings from the symbol it replaces:
        /// color and size for markers, color and width for lines, and color only for fills. It is
        /// overwritten from the dialog's checkbox on each confirmed click.
        /// </summary>
        private bool bSaveOldParam = true; //是否保留ArcMap中定义的颜色和大小等参数

        public btnRepStyleMatch()
        {
        }

        /// <summary>
        /// Runs only when the focus map has layers and the dialog returns OK; cancelling leaves
        /// every renderer untouched.
        /// </summary>
        protected override void OnClick()
        {
            ESRI.ArcGIS.Carto.IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) return;
                                     
            //匹配图例
            try
            {
                DlgMatchSymbol dlg = new DlgMatchSymbol(mdicMarkSymbol, mdicLineSymbol, mdicFillSymbol);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    ESRI.ArcGIS.esriSystem.IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                    pStatusBar.set_Message(0, "正在设置图层样式...");
                    pStatusBar.ProgressAnimation.Show();
                    pStatusBar.PlayProgressAnimation(true);

                    // Drawing and events are held off while many renderer symbols change. They are
                    // released before a single contents update and view refresh, so the map and
                    // the table of contents show the new symbols once.
                    pMap.DelayDrawing(true);
                    pMap.DelayEvents(true);
                    // Read before the license check, so the flag follows the dialog even when
                    // matching is refused.
                    bSaveOldParam = dlg.checkParam.Checked;
                    // A positive status refuses matching and only shows the message; zero or below
                    // runs it.
                    if (DogCheck.CheckDogStatus() > 0) //非法调用
                    {
                        MessageBox.Show("需要正式版授权，才能运行符号匹配功能！", "授权", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        String sStyleName = dlg.toolStripCmbStyles.Text;
                        //匹配图层样式
                        RenderAllLayersStyle(pMap);
                    }

                    pMap.DelayEvents(false);
                    pMap.DelayDrawing(false);

                    ArcMap.Document.UpdateContents();
                    ArcMap.Document.ActiveView.Refresh();

                    pStatusBar.PlayProgressAnimation(false);
                    pStatusBar.ProgressAnimation.Hide();
                    pStatusBar.set_Message(0, "完成样式配置");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void OnUpdate()
        {
            ESRI.ArcGIS.Carto.IMap pMap = ArcMap.Document.FocusMap;
            Enabled = pMap.LayerCount > 0;
        }

        #region 匹配图例
        /// <summary>
        /// Scans every item of the given gallery class in order and returns the first one whose
        /// name equals symbolName exactly, case-sensitive. Returns null when nothing matches or the
        /// gallery throws; the error is logged but not shown.
        /// </summary>
        private ESRI.ArcGIS.Display.ISymbol GetSymbol(ESRI.ArcGIS.Display.IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ESRI.ArcGIS.Display.ISymbol pSymbol = null;

                ESRI.ArcGIS.Display.IEnumStyleGalleryItem pEnumStyleGalleryItem = pStyleGaller.get_Items(sGalleryClassName, "", "");
                pEnumStyleGalleryItem.Reset();
                ESRI.ArcGIS.Display.IStyleGalleryItem pStyleGalleryItem = pEnumStyleGalleryItem.Next();
                while (pStyleGalleryItem != null)
                {
                    if (pStyleGalleryItem.Name == symbolName)
                    {
                        pSymbol = pStyleGalleryItem.Item as ESRI.ArcGIS.Display.ISymbol;
                        break;
                    }
                    pStyleGalleryItem = pEnumStyleGalleryItem.Next();
                }
                // Releases the COM enumerator once the scan ends, whether or not a symbol was
                // found.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pEnumStyleGalleryItem);
                return pSymbol;
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                return null;
            }
        }
        /// <summary>
        /// Re-symbolizes a point layer's unique-value renderer. Any other renderer type leaves the
        /// layer unchanged but still returns true, so RenderAllLayersStyle counts the layer. An
        /// exception shows a message, logs it and returns false; values already processed keep
        /// their new symbols and later values stay untouched.
        /// </summary>
        private bool RenderPointLayerWithStyle(ESRI.ArcGIS.Carto.IGeoFeatureLayer pGFLyr, ESRI.ArcGIS.Display.IStyleGallery pStyleGaller)
        {
            try
            {
                ESRI.ArcGIS.Carto.IFeatureRenderer pClsRender = pGFLyr.Renderer;
                //字符串类型，单值
                if (pClsRender is ESRI.ArcGIS.Carto.IUniqueValueRenderer)
                {
                    ESRI.ArcGIS.Carto.IUniqueValueRenderer pUniqRender = pClsRender as IUniqueValueRenderer;
                    bool bCodeType = false;
                    string sFieldName = pUniqRender.get_Field(0);
                    // Only the first renderer field decides how values are parsed: values of these
                    // two fields are read as hex codes, and all other values as comma-separated
                    // text.
                    if (sFieldName == "M2S_AVL") bCodeType = true;
                    else if (sFieldName == "M2S_CODE") bCodeType = true;
                    for (int i = 0; i < pUniqRender.ValueCount; i++)
                    {
                        #region 匹配场地图例
                        string sValue = pUniqRender.get_Value(i);
                        string sSymCode = sValue;
                        if (bCodeType) //MapGIS10编码定义
                        {
                            // The first four characters are read as hexadecimal and rewritten in
                            // decimal, so "0A1F" gives 2591 and the key "2591". A value shorter
                            // than four characters, or one that is not hex, throws and ends the
                            // layer through the catch.
                            UInt32 u16Code = Convert.ToUInt32(sValue.Substring(0, 4), 16);
                            sSymCode = Convert.ToString(u16Code); //内码
                        }
                        else
                        {
                            // The text before the first comma becomes the key, so "12,red" gives
                            // "12". With no comma (-1) or a leading comma (0), the whole value is
                            // the key.
                            int ipos = sValue.IndexOf(',');
                            if (ipos < 1) ipos = sValue.Length;
                            sSymCode = sValue.Substring(0, ipos); //取第一个字段为编码
                        }

                        string sArcName = MatchArcGISSymbolName("Marker Symbols", sSymCode);

                        // A value whose mapped name is not found in the gallery keeps its existing
                        // symbol.
                        ISymbol esriMarkerSymbol = GetSymbol(pStyleGaller, "Marker Symbols", sArcName);
                        if (esriMarkerSymbol != null)
                        {
                            if (bSaveOldParam)//保留原有参数
                            {
                                // Color and size come from the symbol currently set for this
                                // value, so only the shape changes.
                                ISymbol pOldSymbol = pUniqRender.get_Symbol(sValue);
                                if (pOldSymbol != null)
                                {
                                    IMarkerSymbol pOldMarkerSymbol = pOldSymbol as IMarkerSymbol;
                                    IMarkerSymbol pCurMarkerSymbol = esriMarkerSymbol as IMarkerSymbol;
                                    pCurMarkerSymbol.Color = pOldMarkerSymbol.Color;
                                    pCurMarkerSymbol.Size = pOldMarkerSymbol.Size;
                                }
                            }
                            pUniqRender.set_Symbol(sValue, esriMarkerSymbol);
                        }
                        #endregion
                    }//end for
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Follows the same flow as the point routine. It differs only in how the code key is built
        /// and in keeping the old width instead of the size.
        /// </summary>
        private bool RenderLineLayerWithStyle(ESRI.ArcGIS.Carto.IGeoFeatureLayer pGFLyr, ESRI.ArcGIS.Display.IStyleGallery pStyleGaller)
        {
            try
            {
                ESRI.ArcGIS.Carto.IFeatureRenderer pClsRender = pGFLyr.Renderer;
                //字符串类型，单值
                if (pClsRender is ESRI.ArcGIS.Carto.IUniqueValueRenderer)
                {
                    ESRI.ArcGIS.Carto.IUniqueValueRenderer pUniqRender = pClsRender as IUniqueValueRenderer;
                    bool bCodeType = false;
                    string sFieldName = pUniqRender.get_Field(0);
                    if (sFieldName == "M2S_AVL") bCodeType = true;
                    else if (sFieldName == "M2S_CODE") bCodeType = true;
                    for (int i = 0; i < pUniqRender.ValueCount; i++)
                    {
                        #region 匹配场地图例
                        string sValue = pUniqRender.get_Value(i);
                        string sSymCode = sValue;
                        if (bCodeType) //MapGIS10编码定义
                        {
                            // The four hex digits are split into high and low byte and joined by
                            // an underscore. For "0A1F", 0x0A1F >> 8 = 10 and 0x0A1F & 0xFF = 31,
                            // giving the key "10_31".
                            UInt32 u16Code = Convert.ToUInt32(sValue.Substring(0, 4), 16);
                            string sHighByte = Convert.ToString(u16Code >> 8);
                            string sLowByte = Convert.ToString(u16Code & 0xFF);
                            sSymCode = sHighByte + "_" + sLowByte;
                        }
                        else
                        {
                            int ipos = sValue.IndexOf(',');
                            if (ipos < 1) ipos = sValue.Length;
                            sSymCode = sValue.Substring(0, ipos); //取第一个字段为编码
                        }

                        string sArcName = MatchArcGISSymbolName("Line Symbols", sSymCode);

                        ISymbol esriLineSymbol = GetSymbol(pStyleGaller, "Line Symbols", sArcName);
                        if (esriLineSymbol != null)
                        {
                            if (bSaveOldParam)//保留原有参数
                            {
                                ISymbol pOldSymbol = pUniqRender.get_Symbol(sValue);
                                if (pOldSymbol != null)
                                {
                                    ILineSymbol pOldLineSymbol = pOldSymbol as ILineSymbol;
                                    ILineSymbol pCurLineSymbol = esriLineSymbol as ILineSymbol;
                                    pCurLineSymbol.Color = pOldLineSymbol.Color;
                                    pCurLineSymbol.Width = pOldLineSymbol.Width;
                                }
                            }
                            pUniqRender.set_Symbol(sValue, esriLineSymbol);
                        }
                        #endregion
                    }//end for
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Follows the same flow as the point routine against the fill gallery class. The code key
        /// is the decimal value of the four hex digits, as for points, and only the old color is
        /// carried over.
        /// </summary>
        private bool RenderPolyLayerWithStyle(ESRI.ArcGIS.Carto.IGeoFeatureLayer pGFLyr, ESRI.ArcGIS.Display.IStyleGallery pStyleGaller)
        {
            try
            {
                ESRI.ArcGIS.Carto.IFeatureRenderer pClsRender = pGFLyr.Renderer;
                //字符串类型，单值
                if (pClsRender is ESRI.ArcGIS.Carto.IUniqueValueRenderer)
                {
                    ESRI.ArcGIS.Carto.IUniqueValueRenderer pUniqRender = pClsRender as IUniqueValueRenderer;
                    bool bCodeType = false;
                    string sFieldName = pUniqRender.get_Field(0);
                    if (sFieldName == "M2S_AVL") bCodeType = true;
                    else if (sFieldName == "M2S_CODE") bCodeType = true;
                    for (int i = 0; i < pUniqRender.ValueCount; i++)
                    {
                        #region 匹配场地图例
                        string sValue = pUniqRender.get_Value(i);
                        string sSymCode = sValue;
                        if (bCodeType) //MapGIS10编码定义
                        {
                            UInt32 u16Code = Convert.ToUInt32(sValue.Substring(0, 4), 16);
                            sSymCode = Convert.ToString(u16Code); //内码
                        }
                        else
                        {
                            int ipos = sValue.IndexOf(',');
                            if (ipos < 1) ipos = sValue.Length;
                            sSymCode = sValue.Substring(0, ipos); //取第一个字段为编码
                        }

                        string sArcName = MatchArcGISSymbolName("Fill Symbols", sSymCode);

                        ISymbol esriFillSymbol = GetSymbol(pStyleGaller, "Fill Symbols", sArcName);
                        if (esriFillSymbol != null)
                        {
                            if (bSaveOldParam)//保留原有参数
                            {
                                ISymbol pOldSymbol = pUniqRender.get_Symbol(sValue);
                                if (pOldSymbol != null)
                                {
                                    IFillSymbol pOldFillSymbol = pOldSymbol as IFillSymbol;
                                    IFillSymbol pCurFillSymbol = esriFillSymbol as IFillSymbol;
                                    pCurFillSymbol.Color = pOldFillSymbol.Color;
                                }
                            }
                            pUniqRender.set_Symbol(sValue, esriFillSymbol);
                        }
                        #endregion
                    }//end for
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Looks the code up in the dictionary for the gallery class. A missing key (TryGetValue
        /// yields null), an empty mapped name or an unknown class all fall back to the code itself.
        /// The gallery is then searched for an item named exactly like the code, so an unmapped
        /// marker code "2591" looks for an item called "2591".
        /// </summary>
        private string MatchArcGISSymbolName(string sGalleryClassName, string sMapGISName)
        {
            string sArcName = string.Empty;
            if (sGalleryClassName == "Marker Symbols")
            {
                mdicMarkSymbol.TryGetValue(sMapGISName, out sArcName);
            }
            else if (sGalleryClassName == "Line Symbols")
            {
                mdicLineSymbol.TryGetValue(sMapGISName, out sArcName);
            }
            else if (sGalleryClassName == "Fill Symbols")
            {
                mdicFillSymbol.TryGetValue(sMapGISName, out sArcName);
            }
            //返回空或不匹配，统一返回源字符窜
            if (string.IsNullOrEmpty(sArcName)) sArcName = sMapGISName;
            return sArcName;

        }
        /// <summary>
        /// Creates one style gallery for the whole pass and gives each qualifying layer to the
        /// routine for its shape type.
        /// </summary>
        private void RenderAllLayersStyle(ESRI.ArcGIS.Carto.IMap pMap)
        {
            ESRI.ArcGIS.Display.IStyleGallery pStyleGaller = new ESRI.ArcGIS.Framework.StyleGalleryClass() as ESRI.ArcGIS.Display.IStyleGallery;

            //获取所有图层
            ESRI.ArcGIS.esriSystem.UID pUID = new ESRI.ArcGIS.esriSystem.UIDClass();
            // Layers are enumerated through this UID filter, and the true argument makes the
            // enumeration descend into group layers.
            pUID.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";
            int iSymbolLyrCount = 0;
            ESRI.ArcGIS.Carto.IEnumLayer pLayers = pMap.get_Layers(pUID, true);
            pLayers.Reset();
            ESRI.ArcGIS.Carto.ILayer pLayer = null;
            while ((pLayer = pLayers.Next()) != null)
            {
                ESRI.ArcGIS.Carto.IGeoFeatureLayer pGFLyr = pLayer as ESRI.ArcGIS.Carto.IGeoFeatureLayer;
                // Invalid, hidden and class-less layers are skipped. Shapes other than point,
                // polyline and polygon fall through every branch and are not counted.
                if (pGFLyr.Valid && pGFLyr.Visible && pGFLyr.FeatureClass != null)
                {
                    if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
                    {
                        if (RenderPointLayerWithStyle(pGFLyr, pStyleGaller)) iSymbolLyrCount++;
                    }
                    else if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolyline)
                    {
                        if (RenderLineLayerWithStyle(pGFLyr, pStyleGaller)) iSymbolLyrCount++;
                    }
                    else if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon)
                    {
                        if (RenderPolyLayerWithStyle(pGFLyr, pStyleGaller)) iSymbolLyrCount++;
                    }
                }
            }//end while
            // The count rises for every routine that returns true, including layers whose renderer
            // is not unique-value. This message therefore appears only when no layer qualified or
            // every qualifying layer threw.
            if (iSymbolLyrCount == 0)
            {
                MessageBox.Show("所有可见图层中均未发现可匹配图例字段！", "匹配图例", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

    }
}
