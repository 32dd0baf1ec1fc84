/*
 * Builds a unique value renderer for each valid, visible point, polyline and polygon feature
 * layer, using a 32-character code field whose characters encode each class's symbol. OnClick
 * reads the code field and an optional rotation field from DlgRepCode and suspends map drawing and
 * events. It then calls RenderAllLayersCode, which sends each layer by shape type to one of three
 * render methods that share one style gallery. Each render method scans every feature and parses
 * hex substrings of each new code into a symbol ID, a CMYK colour and, for points and lines, a
 * size. It finds the symbol by name through MatchArcGISSymbolName and GetSymbol, and uses a simple
 * default when no name matches. The three name dictionaries may be filled by the dialog, are read
 * during rendering and are cleared when the click ends.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Collections.Generic;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Desktop.AddIns;

using ESRI.ArcGIS.ADF.CATIDs;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.CartoUI;

using AE = ESRI.ArcGIS.Display;


namespace GalvaLin
{
    /// <summary>
    /// This is the code that wires in the button to the ArcMap Application.
    /// </summary>
    public partial class btnRepCode : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// These fields hold pubMap's own dictionaries rather than new ones. They map a decimal
        /// symbol ID string to a style gallery item name, one dictionary per gallery class, and
        /// MatchArcGISSymbolName reads them.
        /// </summary>
        private Dictionary<string, string> dicMarkSymbol = pubMap.dicMarkSymbol;
        private Dictionary<string, string> dicLineSymbol = pubMap.dicLineSymbol;
        private Dictionary<string, string> dicFillSymbol = pubMap.dicFillSymbol;

        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            // An empty map ends the click before the dialog opens, so the dictionaries are not
            // cleared in that case.
            if (pMap.LayerCount <= 0)
                return;
            // The dialog receives this button's three name maps and may fill them; they are
            // cleared again once the click finishes, which empties pubMap's shared rules as well.
            DlgRepCode dlg = new DlgRepCode(dicMarkSymbol, dicLineSymbol, dicFillSymbol);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The status bar message and progress animation bracket the render pass and are
                // reset below.
                IStatusBar pStatus = ArcMap.Application.StatusBar;
                pStatus.set_Message(0, "正在设置图层样式...");
                pStatus.ProgressAnimation.Show();
                pStatus.PlayProgressAnimation(true);
                // Drawing and events stay suspended for the whole per-layer pass and are resumed
                // in reverse order afterwards; each true call here needs its matching false call
                // below.
                pMap.DelayDrawing(true);
                pMap.DelayEvents(true);
                // tbRepField names the code field used on every layer; cmbFieldAngle may hold the
                // [空] entry, which the point renderer treats as no rotation.
                string sRepField = dlg.tbRepField.Text;
                string sRotateField = dlg.cmbFieldAngle.Text;
                //由于同一图层内可能会出现geometry类型不一致的情况，则应按类型过滤后再处理
                RenderAllLayersCode(pMap, sRepField, sRotateField);
                pMap.DelayEvents(false);
                pMap.DelayDrawing(false);
                // UpdateContents rebuilds the table of contents so the new unique value legends
                // show.
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();
                pStatus.PlayProgressAnimation(false);
                pStatus.ProgressAnimation.Hide();
                pStatus.set_Message(0, "完成样式配置");
            }
            // Clearing runs whether the dialog was accepted or cancelled.
            dicMarkSymbol.Clear();
            dicLineSymbol.Clear();
            dicFillSymbol.Clear();
            return;
        }

        /// <summary>
        /// Maps a decimal symbol ID to a gallery item name through the dictionary for the given
        /// gallery class. A missing key leaves the out value null, and a stored empty name counts
        /// the same way, so both fall back to the ID itself; an unrecognised class name also
        /// returns the ID. Example: ID "18" with no entry in dicMarkSymbol yields "18", which
        /// GetSymbol then looks for as an item name.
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
            if (string.IsNullOrEmpty(sArcGISName))
            {
                sArcGISName = sMapGISName;
            }
            return sArcGISName;
        }

        /// <summary>
        /// Walks every item of the given class in the gallery and returns the first whose Name
        /// equals symbolName exactly. It returns null when nothing matches or a gallery call
        /// throws, and every caller treats null as a request for its default symbol.
        /// </summary>
        private ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ISymbol pSymbol = null;
                IEnumStyleGalleryItem pEnumStyle = pStyleGaller.get_Items(sGalleryClassName, "", "");
                pEnumStyle.Reset();
                IStyleGalleryItem pItem = pEnumStyle.Next();
                while (null != pItem)
                {
                    if (pItem.Name == symbolName)
                    {
                        pSymbol = (pItem.Item as ISymbol);
                        break;
                    }
                    pItem = pEnumStyle.Next();
                }
                // The enumerator is released once the walk ends, whether or not a match was found.
                Marshal.ReleaseComObject(pEnumStyle);
                return pSymbol;
            }
            catch (Exception ex) 
            {
                LogHelper.WriteLog(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// 根据Unique编码值的Symbol渲染pGFLyr图层.
        /// </summary>
        /// <param name="pGFLyr">要渲染的图层.</param>
        /// <returns>渲染成功返回true.</returns>
        private bool RenderPointLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode, string sRotateField, IStyleGallery pStyleGaller)
        {
            //默认Symbol及UniqueValueRenderer配置
            int defaultFieldIndex = pGFLyr.FeatureClass.FindField(strLegendCode);
            // A layer without the code field fails at once: its renderer is left untouched and it
            // does not count toward RenderAllLayersCode's total.
            if (defaultFieldIndex == -1)
                return false;
            //默认的点符号
            IRgbColor color = new RgbColorClass();
            color.RGB = 0;
            // This fallback marker, a size-6 circle, is used when the gallery has no matching
            // name. It is cloned for each value before its size and colour are overwritten.
            ISimpleMarkerSymbol defaultSymbol = new SimpleMarkerSymbolClass();
            defaultSymbol.Style = esriSimpleMarkerStyle.esriSMSCircle;
            defaultSymbol.Size = 6;
            defaultSymbol.Color = (IColor)color;
            //以指定编码为默认的渲染字段
            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, strLegendCode);
            // With the default symbol off, features whose code is not added as a value below are
            // left without a symbol in this renderer.
            pUniqueValueRenderer.UseDefaultSymbol = false;

            //添加唯一值项
            bool isInUniqueValue = false;
            // The cursor recycles its feature object from row to row; only the code string is kept
            // from each row before the next NextFeature call.
            IFeatureCursor pFeatureCursor = pGFLyr.FeatureClass.Search(null, true);
            IFeature pFeature = null;
            string strLegendCodeValue = string.Empty;
            try
            {
                while ((pFeature = pFeatureCursor.NextFeature()) != null)
                {
                    isInUniqueValue = false;
                    // A null field value converts to an empty string and fails the length test, so
                    // such features are skipped.
                    strLegendCodeValue = Convert.ToString(pFeature.get_Value(defaultFieldIndex));
                    // Only codes of exactly 32 characters become classes. Each whole string is the
                    // unique value key, while the parsing below reads just characters 0–11 and
                    // 20–23.
                    if (strLegendCodeValue.Length == 32)      //自定义32位编码长度
                    {
                        //判断是否存在于pUniqueValueRenderer中
                        for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                        {
                            // Comparing against every value already added means a code shared by
                            // many features gets one class, created at its first occurrence.
                            if (pUniqueValueRenderer.get_Value(i) == strLegendCodeValue)
                                isInUniqueValue = true;
                        }
                        //添加唯一值项
                        if (!isInUniqueValue)
                        {
                            //提取符号数据
                            int symbolID = System.Convert.ToInt32(strLegendCodeValue.Substring(0, 4), 16);
                            // Example: a code starting "0012" parses as hex to 18, and the decimal
                            // text "18" becomes the key for the name lookup.
                            string sArcGISSymbolID = Convert.ToString(symbolID);
                            string symbolName = MatchArcGISSymbolName("Marker Symbols", sArcGISSymbolID);

                            //查找对应的唯一值项
                            ISymbol markerSymbol = GetSymbol(pStyleGaller, "Marker Symbols", symbolName);
                            // A missing gallery item gets a clone of the default, so each class
                            // has its own symbol object to resize and recolour.
                            if (null == (object)markerSymbol)
                            {
                                 markerSymbol= ((IClone)defaultSymbol as IClone).Clone() as ISymbol;
                            }
                            //设置符号的颜色
                            ICmykColor pColor = new CmykColorClass();
                            // Characters 4–11 hold four two-digit hex values in C, M, Y, K order;
                            // for example "0A141E28" gives 10, 20, 30 and 40. Any non-hex
                            // character throws FormatException, which ends the whole scan through
                            // the catch below.
                            pColor.Cyan = System.Convert.ToInt32(strLegendCodeValue.Substring(4, 2), 16);
                            pColor.Magenta = System.Convert.ToInt32(strLegendCodeValue.Substring(6, 2), 16);
                            pColor.Yellow = System.Convert.ToInt32(strLegendCodeValue.Substring(8, 2), 16);
                            pColor.Black = System.Convert.ToInt32(strLegendCodeValue.Substring(10, 2), 16);
                            IMarkerSymbol curSymbol = markerSymbol as IMarkerSymbol;
                            //符号大小
                            double dSymbolSize = 0.01 * System.Convert.ToInt32(strLegendCodeValue.Substring(20, 4), 16) * 2.83464567;
                            if (dSymbolSize < 1)
                                dSymbolSize = 1;
                            if (dSymbolSize > 100)
                                dSymbolSize = 100;
                            curSymbol.Size = dSymbolSize;
                            curSymbol.Color = pColor;
                            //添加唯一值项
                            pUniqueValueRenderer.AddValue(strLegendCodeValue, strLegendCode, curSymbol as ISymbol);
                            //仅取编码英文名作为Label
                            pUniqueValueRenderer.set_Label(strLegendCodeValue, strLegendCodeValue.Substring(0, 12));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Point layers only log the error, without a message box, and return false so the
                // layer is not counted.
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                // The recycling cursor is released on every exit from the scan, including after a
                // parse error.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
            //判断是否按方向字段定向
            // The dialog's [空] entry means no rotation field.
            if (sRotateField == "[空]")
                sRotateField = "";
            // Rotation is applied only when a field name was given and the layer has that field;
            // otherwise the renderer is assigned without rotation.
            if (sRotateField.Length > 0)
            {
                IRotationRenderer pRotationRenderer = pUniqueValueRenderer as IRotationRenderer;
                if ((null != (object)pRotationRenderer) && (pGFLyr.FeatureClass.FindField(sRotateField) >= 0))
                {
                    // The rotation type comes from pubMap's shared setting.
                    pRotationRenderer.RotationType = pubMap.Type_Rotation;
                    pRotationRenderer.RotationField = sRotateField;
                }
            }
            // The renderer is assigned only after a complete scan, so a scan that fails leaves the
            // layer's previous renderer in place.
            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendererPropertyPage = new UniqueValuePropertyPageClass();
            // Setting this class ID makes the layer properties dialog open the unique value page
            // that matches this renderer.
            pGFLyr.RendererPropertyPageClassID = pRendererPropertyPage.ClassID;
            return true;
        }

        //按符号渲染

        private bool RenderPolylineLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode,IStyleGallery pStyleGaller)
        {
            //默认Symbol及UniqueValueRenderer配置
            IRgbColor color = new RgbColorClass();
            color.RGB = 0;
            // The fallback line is solid, width 1 and black; the width and colour taken from the
            // code override it.
            ISimpleLineSymbol defaultSymbol = new SimpleLineSymbolClass();
            defaultSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
            defaultSymbol.Width = 1;
            defaultSymbol.Color = (IColor)color;
            //以指定编码为默认的渲染字段
            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, strLegendCode);
            pUniqueValueRenderer.UseDefaultSymbol = false;

            //添加唯一值项
            bool isInUniqueValue = false;
            IFeature pFeature = null;
            string strLegendCodeValue = string.Empty;
            // Unlike the point method, the field check comes after the renderer is built, but a
            // missing field still returns false before any cursor is opened.
            int defaultFieldIndex = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (defaultFieldIndex == -1)
                return false;
            IFeatureCursor pFeatureCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeature = pFeatureCursor.NextFeature()) != null)
                {
                    isInUniqueValue = false;
                    strLegendCodeValue = Convert.ToString(pFeature.get_Value(defaultFieldIndex));
                    if (strLegendCodeValue.Length == 32)      //自定义32位编码长度
                    {
                        //判断是否存在于pUniqueValueRenderer中
                        for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                        {
                            if (pUniqueValueRenderer.get_Value(i) == strLegendCodeValue)
                                isInUniqueValue = true;
                        }
                        //添加唯一值项
                        if (!isInUniqueValue)
                        {
                            //提取符号数据
                            int symbolID = System.Convert.ToInt32(strLegendCodeValue.Substring(0, 4), 16);
                            string sArcGISSymbolID = Convert.ToString(symbolID);
                            string symbolName = MatchArcGISSymbolName("Line Symbols", sArcGISSymbolID);
                            //查找对应的唯一值项
                            ISymbol curLineSymbol = GetSymbol(pStyleGaller, "Line Symbols", symbolName);
                            if (null == (object)curLineSymbol)
                            {
                                curLineSymbol = ((IClone)defaultSymbol as IClone).Clone() as ISymbol;
                            }
                            //设置符号的颜色
                            ICmykColor pColor = new CmykColorClass();
                            pColor.Cyan = System.Convert.ToInt32(strLegendCodeValue.Substring(4, 2), 16);
                            pColor.Magenta = System.Convert.ToInt32(strLegendCodeValue.Substring(6, 2), 16);
                            pColor.Yellow = System.Convert.ToInt32(strLegendCodeValue.Substring(8, 2), 16);
                            pColor.Black = System.Convert.ToInt32(strLegendCodeValue.Substring(10, 2), 16);
                            // Size parsing and clamping are the same as in the point method, but
                            // here the result becomes the line width.
                            ILineSymbol pLineSymbol = curLineSymbol as ILineSymbol;
                            //符号大小
                            double dSymbolSize = 0.01 * System.Convert.ToInt32(strLegendCodeValue.Substring(20, 4), 16) * 2.83464567;
                            if (dSymbolSize < 1)
                                dSymbolSize = 1;
                            if (dSymbolSize > 100)
                                dSymbolSize = 100;
                            pLineSymbol.Width = dSymbolSize;
                            pLineSymbol.Color = pColor;
                            //添加唯一值项
                            pUniqueValueRenderer.AddValue(strLegendCodeValue, strLegendCode, pLineSymbol as ISymbol);
                            //仅取编码英文名作为Label
                            pUniqueValueRenderer.set_Label(strLegendCodeValue, strLegendCodeValue.Substring(0, 12));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Line and polygon layers show each error in a message box as well as logging it,
                // so the user sees one message per failing layer.
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendererPropertyPage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRendererPropertyPage.ClassID;
            return true;
        }

        //按符号渲染

        private bool RenderPolygonLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode,IStyleGallery pStyleGaller)
        {
            //默认Symbol及UniqueValueRenderer配置
            IRgbColor color = new RgbColorClass();
            // The fallback fill is a solid colour with a zero-width outline of the same colour.
            // The code replaces only the fill colour, because polygons read no size.
            color.RGB = 0xc1fdff;
            ISimpleFillSymbol defaultSymbol = new SimpleFillSymbolClass();
            defaultSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
            defaultSymbol.Color = (IColor)color;
            //默认线型
            ISimpleLineSymbol pSimpleLineSymbol = new SimpleLineSymbolClass();
            pSimpleLineSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
            pSimpleLineSymbol.Width = 0;
            pSimpleLineSymbol.Color = (IColor)color;
            defaultSymbol.Outline = pSimpleLineSymbol as ILineSymbol;
            //以指定编码为默认的渲染字段
            IUniqueValueRenderer pUniqueValueRenderer = new UniqueValueRendererClass();
            pUniqueValueRenderer.FieldCount = 1;
            pUniqueValueRenderer.set_Field(0, strLegendCode);
            pUniqueValueRenderer.UseDefaultSymbol = false;

            //添加唯一值项
            bool isInUniqueValue = false;
            IFeature pFeature = null;
            string strLegendCodeValue = string.Empty;
            //以默认编码字段渲染
            int defaultFieldIndex = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (defaultFieldIndex == -1)
                return false;
            IFeatureCursor pFeatureCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeature = pFeatureCursor.NextFeature()) != null)
                {
                    isInUniqueValue = false;
                    strLegendCodeValue = Convert.ToString(pFeature.get_Value(defaultFieldIndex));
                    if (strLegendCodeValue.Length == 32)      //自定义32位编码长度
                    {
                        //判断是否存在于pUniqueValueRenderer中
                        for (int i = 0; i < pUniqueValueRenderer.ValueCount; i++)
                        {
                            if (pUniqueValueRenderer.get_Value(i) == strLegendCodeValue)
                            {
                                isInUniqueValue = true;
                                // Here the search stops at the first match; the outcome is the
                                // same as in the full scans of the other two methods.
                                break;
                            }
                        }
                        //添加唯一值项
                        if (!isInUniqueValue)
                        {
                            //提取符号数据
                            int symbolID = System.Convert.ToInt32(strLegendCodeValue.Substring(0,4), 16);
                            string sArcGISSymbolID=Convert.ToString(symbolID);
                            string symbolName = MatchArcGISSymbolName("Fill Symbols", sArcGISSymbolID);
                            //查找对应的唯一值项
                            ISymbol curFillSymbol = GetSymbol(pStyleGaller, "Fill Symbols", symbolName);
                            if (null == (object)curFillSymbol)
                            {
                                curFillSymbol= ((IClone)defaultSymbol as IClone).Clone() as ISymbol;
                            }
                            //设置符号的颜色
                            ICmykColor pColor = new CmykColorClass();
                            pColor.Cyan = System.Convert.ToInt32(strLegendCodeValue.Substring(4, 2), 16);
                            pColor.Magenta = System.Convert.ToInt32(strLegendCodeValue.Substring(6, 2), 16);
                            pColor.Yellow = System.Convert.ToInt32(strLegendCodeValue.Substring(8, 2), 16);
                            pColor.Black = System.Convert.ToInt32(strLegendCodeValue.Substring(10, 2), 16);
                            IFillSymbol pFillSymbol = curFillSymbol as IFillSymbol;
                            // Only the fill colour is set, so the outline and other properties of
                            // a gallery fill symbol are left as the gallery item had them.
                            pFillSymbol.Color = pColor;
                            //添加唯一值项
                            pUniqueValueRenderer.AddValue(strLegendCodeValue, strLegendCode, pFillSymbol as ISymbol);
                            //仅取编码英文名作为Label
                            pUniqueValueRenderer.set_Label(strLegendCodeValue, strLegendCodeValue.Substring(0, 12));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here is shown and logged, and the layer keeps its renderer.
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
            pGFLyr.Renderer = pUniqueValueRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendererPropertyPage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pRendererPropertyPage.ClassID;
            return true;
        }

        //标准字段渲染

        private void RenderAllLayersCode(IMap pMap, string sRepField, string sRotateField)
        {
            // One gallery instance serves every layer, and each symbol lookup walks its items
            // again.
            IStyleGallery pStyleGaller = new StyleGalleryClass();

            //为相应方法准备UID
            IUID uid = new UIDClass();
            // This UID is the filter passed to get_Layers below.
            uid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";

            int iRenderCount = 0;
            // The true argument makes the enumeration recurse into group layers, so nested layers
            // that pass the UID filter are rendered too.
            IEnumLayer pEnumLayer = pMap.get_Layers(uid as UID, true);
            pEnumLayer.Reset();
            ILayer pLayer = null;

            while ((pLayer = pEnumLayer.Next()) != null)
            {
                IGeoFeatureLayer pGeoLyr = pLayer as IGeoFeatureLayer;
                // Invisible or broken-source layers, and layers without a feature class, are
                // skipped.
                if (pGeoLyr.Valid && pGeoLyr.Visible && pGeoLyr.FeatureClass != null)
                {
                    //由于同一图层内可能会出现geometry类型不一致的情况，则应按类型过滤后再处理
                    if (pGeoLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
                    {
                        if (RenderPointLayerWithLegendCode(pGeoLyr, sRepField, sRotateField, pStyleGaller))
                            iRenderCount++;
                    }
                    else if (pGeoLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolyline)
                    {
                        if (RenderPolylineLayerWithLegendCode(pGeoLyr, sRepField, pStyleGaller))
                            iRenderCount++;
                    }
                    else if (pGeoLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon)
                    {
                        if (RenderPolygonLayerWithLegendCode(pGeoLyr, sRepField, pStyleGaller))
                            iRenderCount++;
                    }
                }
            }
            // iRenderCount counts layers whose render method returned true. If none did, either no
            // eligible layer had the field or every scan failed, and this message is shown in both
            // cases.
            if (iRenderCount == 0)
            {
                MessageBox.Show("所有可见图层中均未发现指定的参数编码字段[" + sRepField+ "]！", "编码符号化", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
