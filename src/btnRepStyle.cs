/*
 * Restyles the focus map on a button click. A dialog collects, per geometry type, the field that
 * names a style symbol plus optional colour, size, rotation and line-suffix fields, and OnClick
 * copies these into the instance fields. RenderAllLayersStyle then hands each valid, visible
 * point, polyline or polygon layer to its Render method. That method scans every feature and
 * builds a unique-value renderer whose keys join the chosen field values with commas. Each new key
 * gets a gallery symbol found by name through GetSymbol, or a copy of a simple default, then
 * recoloured by GetColor and resized as asked.
 */
using System;
using ESRI.ArcGIS;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DisplayUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using System.Windows.Forms;

namespace GalvaLin
{
    /// <summary>
    /// The fields below carry the dialog choices from OnClick into the Render methods, so those
    /// methods only see valid settings after OnClick has filled them on the same click.
    /// </summary>
    public class btnRepStyle : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        #region 成员变量
        private m2sColorModel m_cm1;                            //点颜色类型RGB/CMYK            
        private esriSymbolRotationType m_Rotation1;             //点角度类型

        /// <summary>
        /// Colour model used to parse the line colour field, set from the second RGB radio button.
        /// </summary>
        private m2sColorModel m_cm2;

        /// <summary>
        /// Colour model used to parse the polygon colour field, set from the third RGB radio
        /// button.
        /// </summary>
        private m2sColorModel m_cm3;

        private string m_fStyleName1 = "";                      //点字段名
        private string m_fSizeField1 = "";                      //点要素尺寸字段名        
        private string m_fColorField1 = "";                     //点颜色字段名
        /// <summary>
        /// Point rotation field; when it is empty or absent from a layer, no rotation expression is
        /// set on that layer.
        /// </summary>
        private string m_fRotateField1 = "";

        private string m_fStyleName2 = "";                      //线字段名
        /// <summary>
        /// Optional second line field: its value is appended to the style name with an underscore,
        /// so it changes the gallery name searched, and is the renderer field after the style field.
        /// </summary>
        private string m_fAuxField2 = "";                       //线辅助字段

        private string m_fSizeField2 = "";                      //线要素尺寸字段名        
        private string m_fColorField2 = "";                     //线颜色字段名

        private string m_fStyleName3 = "";                      //面字段名

        private string m_fColorField3 = "";                     //面颜色字段

        #endregion
        public btnRepStyle()
        {

        }

        /// <summary>
        /// Returns before touching the status bar or the map if the map is empty or the dialog is
        /// cancelled, so the delay calls below are only made when they are also undone at the end.
        /// </summary>
        protected override void OnClick()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            if (pMap.LayerCount <= 0) return;//如果没有数据则退出
            
            DlgRepStyle frmRepStyle = new DlgRepStyle();
            if (frmRepStyle.ShowDialog() != DialogResult.OK) { frmRepStyle.Dispose(); return; }

            ESRI.ArcGIS.esriSystem.IStatusBar pStatusBar = ArcMap.Application.StatusBar;
            pStatusBar.set_Message(0, "正在设置图层样式...");
            pStatusBar.ProgressAnimation.Show();
            pStatusBar.PlayProgressAnimation(true);
            // Drawing and events are held back so each renderer swap does not set off its own
            // redraw; both are released once RenderAllLayersStyle returns.
            pMap.DelayDrawing(true);
            pMap.DelayEvents(true);

            #region 获取设置参数
            // Empty text means an optional field is unused; the Render methods check Length before
            // calling FindField on these names.
            m_fStyleName1 = frmRepStyle.tbFieldStylePoint.Text;
            m_fSizeField1 = frmRepStyle.cmbSizePoint.Text;
            m_fColorField1 = frmRepStyle.cmbColorPoint.Text;
            m_fRotateField1 = frmRepStyle.cmbFieldAngle.Text;

            // Any state other than the RGB radio being checked selects CMYK.
            if (frmRepStyle.radioColorRGB1.Checked) m_cm1 = m2sColorModel.m2sColorRGB;
            else m_cm1 = m2sColorModel.m2sColorCMYK;

            if (frmRepStyle.radioRotationGeo.Checked) m_Rotation1 = esriSymbolRotationType.esriRotateSymbolGeographic;
            else m_Rotation1 = esriSymbolRotationType.esriRotateSymbolArithmetic;


            m_fStyleName2 = frmRepStyle.tbFieldStyleLine.Text;
            m_fAuxField2 = frmRepStyle.tbFieldStyleFLine.Text;
            m_fSizeField2 = frmRepStyle.cmbSizeLine.Text;
            m_fColorField2 = frmRepStyle.cmbColorLine.Text;

            if (frmRepStyle.radioColorRGB2.Checked) m_cm2 = m2sColorModel.m2sColorRGB;
            else m_cm2 = m2sColorModel.m2sColorCMYK;


            m_fStyleName3 = frmRepStyle.tbFieldStylePoly.Text;
            m_fColorField3 = frmRepStyle.cmbColorPoly.Text;

            if (frmRepStyle.radioColorRGB3.Checked) m_cm3 = m2sColorModel.m2sColorRGB;
            else m_cm3 = m2sColorModel.m2sColorCMYK;

            #endregion
            frmRepStyle.Dispose();

            // The Render methods read the instance fields rather than parameters, so this call has
            // to come after all the copies above.
            RenderAllLayersStyle(pMap);

            pMap.DelayEvents(false);
            pMap.DelayDrawing(false);
            // UpdateContents refreshes the table of contents to show the new legend classes;
            // Refresh then redraws the view with the new renderers.
            ArcMap.Document.UpdateContents();
            ArcMap.Document.ActiveView.Refresh();
            pStatusBar.PlayProgressAnimation(false);
            pStatusBar.ProgressAnimation.Hide();
            pStatusBar.set_Message(0, "完成样式配置");
        }


        /// <summary>
        /// Keeps the button greyed out while the focus map has no layers; OnClick repeats the same
        /// check.
        /// </summary>
        protected override void OnUpdate()
        {
            IMap pMap = ArcMap.Document.FocusMap;
            Enabled = pMap.LayerCount > 0;
        }
        #region 样式配置
        /// <summary>
        /// 设置所有可见图层渲染方式为Style渲染。
        /// 渲染过程中，如果某个符号在Style库中找不到，则使用默认的符号进行渲染。
        /// </summary>
        /// <param name="pMap"></param>
        private void RenderAllLayersStyle(IMap pMap)
        {
            // One gallery instance is shared by every layer, so GetSymbol searches the same items
            // for all of them.
            IStyleGallery pStyleGaller = new StyleGallery();
            //遍历所有图层渲染 获取渲染样式
            UID uid = new UID();
            uid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";//FeatureLayer
            int iCount = 0;
            // The true argument makes the enumeration recursive, so feature layers nested inside
            // group layers are also returned.
            IEnumLayer pEnumLayer = pMap.get_Layers(uid, true);
            pEnumLayer.Reset();
            ILayer pLayer;
            while ((pLayer = pEnumLayer.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                // Invalid or hidden layers keep their current renderer and are not counted.
                if (!pGFLyr.Valid || !pGFLyr.Visible)   //如果图层无效或不可见，则继续下一个图层
                    continue;
                // Only point, polyline and polygon shape types are handled; multipoint and any
                // other type falls to the final else and is skipped.
                if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
                {
                    if (RenderPointLayerWithStyle(pGFLyr, pStyleGaller))
                        iCount++;
                }
                else if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolyline)
                {
                    if (RenderPolylineLayerWithStyle(pGFLyr, pStyleGaller))
                        iCount++;
                }
                else if (pGFLyr.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon)
                {
                    if (RenderPolygonLayerWithStyle(pGFLyr, pStyleGaller))
                        iCount++;
                }
                else
                    continue;   //对其他图层不做处理
            }
            // iCount counts layers whose style field was found and whose feature scan completed;
            // zero means nothing was restyled, so the user is told.
            if (iCount == 0)
            {
                MessageBox.Show("所有可见图层中均未发现指定的图例！", "Style符号化", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 用Style符号库配置点图层渲染样式
        /// </summary>
        /// <param name="pGFLyr"></param>
        /// <returns></returns>
        private bool RenderPointLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            // Without the style field the layer is left untouched and does not count toward the
            // caller's total.
            int iStyleField = pGFLyr.FeatureClass.FindField(m_fStyleName1);
            if (-1 == iStyleField) return false;

            // An empty setting and a field missing from this layer both give -1, and every later
            // step treats -1 as not used.
            int iSizeField = (m_fSizeField1.Length > 0 ? pGFLyr.FeatureClass.FindField(m_fSizeField1) : -1);
            int iColorField = (m_fColorField1.Length > 0 ? pGFLyr.FeatureClass.FindField(m_fColorField1) : -1);

            //默认符号
            IRgbColor pColor1 = new RgbColor();
            pColor1.RGB = (int)8421504;

            // The default marker is drawn by the renderer for values not in its list, and is
            // cloned for keys whose name has no gallery match.
            ISimpleMarkerSymbol pDefaultSymbol = new SimpleMarkerSymbol();
            pDefaultSymbol.Style = esriSimpleMarkerStyle.esriSMSDiamond;
            pDefaultSymbol.Size = 4;
            pDefaultSymbol.Color = pColor1;

            IUniqueValueRenderer pRenderer = new UniqueValueRenderer();
            // Count is 1 for the style field plus one for each optional field present; it is set
            // before set_Field so that indexes 0 to count-1 exist.
            int iCount = 1;
            if (-1 != iColorField) iCount += 1;
            if (-1 != iSizeField) iCount += 1;
            pRenderer.FieldCount = iCount;
            // The renderer joins field values with this delimiter when matching, so it has to be
            // the same comma used below to build each key.
            pRenderer.FieldDelimiter = ",";
            pRenderer.DefaultSymbol = pDefaultSymbol as ISymbol;
            pRenderer.UseDefaultSymbol = true;

            // Field order is style, colour, size, the same order in which key parts are appended
            // in the loop; with all three fields a key reads like 'Tree,00336699,2.5'.
            iCount = 0;
            pRenderer.set_Field(iCount, m_fStyleName1);
            if (-1 != iColorField)
            {
                iCount += 1;
                pRenderer.set_Field(iCount, m_fColorField1);
            }
            if (-1 != iSizeField)
            {
                iCount += 1;
                pRenderer.set_Field(iCount, m_fSizeField1);
            }

            string sValue = "";
            bool bReped = false;
            IFeature pFeature = null;
            // Recycling cursor: the same feature object is reused on each NextFeature, so all its
            // values are read before the next call.
            IFeatureCursor pCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeature = pCursor.NextFeature()) != null)
                {
                    // Convert.ToString turns a null (DBNull) value into an empty string, so such
                    // features get an empty first key part.
                    string sStyleName = Convert.ToString(pFeature.get_Value(iStyleField));

                    sValue = sStyleName;
                    if (iColorField != -1)
                    {
                        string sColor = Convert.ToString(pFeature.get_Value(iColorField));
                        sValue += ("," + sColor);
                    }
                    if (iSizeField != -1)
                    {
                        // The renderer's own text of the value: 2.50 gives '2.5', 0.5 gives '0.5'.
                        string sSize = Convert.ToString(pFeature.get_Value(iSizeField));
                        sValue += ("," + sSize);
                    }

                    // Linear scan of the keys added so far; a repeated key keeps the symbol built
                    // for its first feature, so per-key work runs once, though the scan grows with
                    // features times distinct keys.
                    bReped = false;
                    for (int i = 0; i < pRenderer.ValueCount; i++)
                    {
                        if (pRenderer.get_Value(i) == sValue)
                        {
                            bReped = true;
                            break;
                        }
                    }
                    if (!bReped)
                    {
                        // Looks up the bare style name, not the joined key, so features differing
                        // only in colour or size search for the same gallery name.
                        ISymbol pSymbol = GetSymbol(pStyleGaller, "Marker Symbols", sStyleName);

                        if (pSymbol == null)
                        {
                            // A clone is used so that recolouring or resizing this key cannot
                            // change the renderer's default symbol or the symbols of other keys.
                            IClone pCopy = pDefaultSymbol as IClone;
                            pSymbol = pCopy.Clone() as ISymbol;
                        }

                        if (iColorField != -1)
                        {
                            string sColor = pFeature.get_Value(iColorField).ToString();
                            IMarkerSymbol pMarkSymbol = pSymbol as IMarkerSymbol;
                            // A colour string of the wrong length yields GetColor's fallback
                            // colour; non-hex characters throw, which ends the scan in the catch
                            // below.
                            pMarkSymbol.Color = GetColor(m_cm1, sColor);
                        }
                        if (iSizeField != -1 && !Convert.IsDBNull(pFeature.get_Value(iSizeField)))
                        {
                            // The value is scaled by a fixed factor and clamped: 10 gives
                            // 28.3464567, 0 gives 0.001, and 200 gives 566.9, which becomes 500. A
                            // null value leaves the symbol's own size.
                            double dSize = Convert.ToDouble(pFeature.get_Value(iSizeField));
                            dSize = 2.83464567 * dSize;
                            if (dSize < 0.001)
                                dSize = 0.001;
                            else if (dSize > 500)
                                dSize = 500;
                            IMarkerSymbol pMarkSymbol = pSymbol as IMarkerSymbol;
                            pMarkSymbol.Size = dSize;
                        }
                        // Each key is added with an empty label.
                        pRenderer.AddValue(sValue, "", pSymbol);
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure the message is shown and logged, and false is returned before the
                // renderer is assigned, so the layer keeps its old renderer and is not counted.
                MessageBox.Show(e.Message);
                LogHelper.WriteLog(e.Message, e);
                return false;
            }
            finally
            {
                // Runs on both paths; releasing the cursor frees its hold on the data source at
                // once instead of waiting for garbage collection.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCursor);
            }
            //旋转
            if (m_fRotateField1.Length > 0)
            {
                // Rotation is only set after a complete scan, and only when the rotation field
                // exists in this layer.
                if (pGFLyr.FeatureClass.FindField(m_fRotateField1) >= 0)
                {
                    IRotationRenderer2 pRotaRender = pRenderer as IRotationRenderer2;
                    if (pRotaRender != null)
                    {
                        string sExpress = "[" + m_fRotateField1 + "]";
                        // In arithmetic mode the expression adds 90 to the field value: a stored
                        // 30 evaluates to 120.
                        if (m_Rotation1 == esriSymbolRotationType.esriRotateSymbolArithmetic)
                        {
                            sExpress += " + 90";
                        }
                        pRotaRender.SymbolRotation3DRotationTypeZ = m_Rotation1;
                        // Only the Z axis uses the expression; X and Y rotation stay off, and
                        // their expressions are passed empty.
                        pRotaRender.SetSymbolRotation3DFlags(
                                        esriSymbolRotation3DFlags.esriSymbolRotation3DNone,
                                        esriSymbolRotation3DFlags.esriSymbolRotation3DNone,
                                        esriSymbolRotation3DFlags.esriSymbolRotation3DUseExpression);
                        pRotaRender.SetSymbolRotation3DExpressions("", "", sExpress);
                    }
                }
            }

            pGFLyr.Renderer = pRenderer as IFeatureRenderer;
            // The property page class ID makes the layer properties dialog show this renderer on
            // the multi-field unique-value page.
            IRendererPropertyPage pRendPage = new CombiUniqueValuePropertyPage() as IRendererPropertyPage;
            pGFLyr.RendererPropertyPageClassID = pRendPage.ClassID;
            return true;
        }

        /// <summary>
        /// 用Style符号库配置线图层渲染样式
        /// </summary>
        /// <param name="pGFLyr"></param>
        /// <returns></returns>
        private bool RenderPolylineLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            int iStyleField = pGFLyr.FeatureClass.FindField(m_fStyleName2);
            if (-1 == iStyleField) return false;
            // With this field, 'Road' and '2' become the name 'Road_2', which is both the gallery
            // name searched and, as 'Road,2', the first two key parts.
            int iAuxField = (m_fAuxField2.Length > 0 ? pGFLyr.FeatureClass.FindField(m_fAuxField2) : -1);
            int iSizeField = (m_fSizeField2.Length > 0 ? pGFLyr.FeatureClass.FindField(m_fSizeField2) : -1);
            int iColorField = (m_fColorField2.Length > 0 ? pGFLyr.FeatureClass.FindField(m_fColorField2) : -1);

            IRgbColor pColor1 = new RgbColor();
            pColor1.RGB = (int)255;

            ISimpleLineSymbol pDefaultSymbol = new SimpleLineSymbol();
            pDefaultSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
            pDefaultSymbol.Width = 1.0;
            pDefaultSymbol.Color = pColor1;

            // Same layout as the point renderer: style field, then colour, then size, with the
            // comma delimiter matching the key built in the loop.
            IUniqueValueRenderer pRenderer = new UniqueValueRenderer();
            int iCount = 1;
            if (-1 != iAuxField) iCount += 1;
            if (-1 != iColorField) iCount += 1;
            if (-1 != iSizeField) iCount += 1;
            pRenderer.FieldCount = iCount;
            pRenderer.FieldDelimiter = ",";
            pRenderer.DefaultSymbol = pDefaultSymbol as ISymbol;
            pRenderer.UseDefaultSymbol = true;

            iCount = 0;
            pRenderer.set_Field(iCount, m_fStyleName2);
            // The auxiliary field, when present, comes right after the style field.
            if (-1 != iAuxField)
            {
                iCount += 1;
                pRenderer.set_Field(iCount, m_fAuxField2);
            }

            if (-1 != iColorField)
            {
                iCount += 1;
                pRenderer.set_Field(iCount, m_fColorField2);
            }

            if (-1 != iSizeField)
            {
                iCount += 1;
                pRenderer.set_Field(iCount, m_fSizeField2);
            }


            string sValue = "";
            bool bReped = false;
            IFeature pFeature = null;
            IFeatureCursor pCursor = pGFLyr.FeatureClass.Search(null, true);
            try
            {
                while ((pFeature = pCursor.NextFeature()) != null)
                {
                    string sStyleName = Convert.ToString(pFeature.get_Value(iStyleField));
                    sValue = sStyleName;
                    if (iAuxField != -1)
                    {
                        string sColor = ((pFeature.get_Value(iAuxField)).ToString());
                        sValue += ("," + sColor);
                        sStyleName = sStyleName + "_" + sColor;
                    }

                    if (iColorField != -1)
                    {
                        string sColor = ((pFeature.get_Value(iColorField)).ToString());
                        sValue += ("," + sColor);
                    }

                    if (iSizeField != -1)
                    {
                        string sSize = Convert.ToString(pFeature.get_Value(iSizeField));
                        sValue += ("," + sSize);
                    }

                    bReped = false;

                    for (int i = 0; i < pRenderer.ValueCount; i++)
                    {
                        if (pRenderer.get_Value(i) == sValue)
                        {
                            bReped = true;
                            break;
                        }
                    }

                    if (!bReped)
                    {
                        // Searches the line symbol class using the possibly suffixed name.
                        ISymbol pSymbol = GetSymbol(pStyleGaller, "Line Symbols", sStyleName);
                        if (pSymbol == null)
                        {
                            IClone pCopy = pDefaultSymbol as IClone;

                            pSymbol = pCopy.Clone() as ISymbol;
                        }

                        if (iColorField != -1)
                        {
                            string sColor = pFeature.get_Value(iColorField).ToString();
                            ILineSymbol pLineSymbol = pSymbol as ILineSymbol;
                            pLineSymbol.Color = GetColor(m_cm2, sColor);
                        }
                        if (iSizeField != -1 && !Convert.IsDBNull(pFeature.get_Value(iSizeField)))
                        {
                            // Line width uses the same scaling factor and 0.001 to 500 clamp as
                            // point size.
                            double dSize = Convert.ToDouble(pFeature.get_Value(iSizeField));
                            dSize = 2.83464567 * dSize;
                            if (dSize < 0.001)
                                dSize = 0.001;
                            else if (dSize > 500)
                                dSize = 500;
                            ILineSymbol pLineSymbol = pSymbol as ILineSymbol;
                            pLineSymbol.Width = dSize;
                        }
                        pRenderer.AddValue(sValue, "", pSymbol);
                    }
                }
            }
            catch (Exception e)
            {
                // A failed scan leaves the layer with its old renderer, and the false result keeps
                // it out of the caller's count.
                MessageBox.Show(e.Message);
                LogHelper.WriteLog(e.Message, e);
                return false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCursor);
            }

            pGFLyr.Renderer = pRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendPage = new CombiUniqueValuePropertyPage() as IRendererPropertyPage;
            pGFLyr.RendererPropertyPageClassID = pRendPage.ClassID;
            return true;
        }

        /// <summary>
        /// Like the point case but with only a style field and an optional colour field; polygons
        /// get no size or rotation handling.
        /// </summary>
        private bool RenderPolygonLayerWithStyle(IGeoFeatureLayer pGFLyr, IStyleGallery pStyleGaller)
        {
            int iStyleField = pGFLyr.FeatureClass.FindField(m_fStyleName3);
            if (-1 == iStyleField) return false;
            int iColorField = (m_fColorField3.Length > 0 ? pGFLyr.FeatureClass.FindField(m_fColorField3) : -1);

            IRgbColor pColor1 = new RgbColor();
            pColor1.RGB = (int)12708095;

            ISimpleFillSymbol pDefaultSymbol = new SimpleFillSymbol();

            pDefaultSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
            pDefaultSymbol.Outline.Width = 0;
            pDefaultSymbol.Color = pColor1;

            IUniqueValueRenderer pRenderer = new UniqueValueRenderer();
            int iCount = 1;
            if (-1 != iColorField) iCount += 1;
            pRenderer.FieldCount = iCount;
            pRenderer.FieldDelimiter = ",";
            pRenderer.DefaultSymbol = pDefaultSymbol as ISymbol;
            pRenderer.UseDefaultSymbol = true;

            iCount = 0;
            pRenderer.set_Field(iCount, m_fStyleName3);
            if (-1 != iColorField)
            {
                iCount += 1;
                pRenderer.set_Field(iCount, m_fColorField3);
            }

            string sValue = "";
            bool bReped = false;
            IFeature pFeature = null;
            IFeatureCursor pCursor = pGFLyr.FeatureClass.Search(null, true);

            try
            {
                while ((pFeature = pCursor.NextFeature()) != null)
                {
                    string sStyleName = Convert.ToString(pFeature.get_Value(iStyleField));
                    sValue = sStyleName;
                    if (iColorField != -1)
                    {
                        string sColor = Convert.ToString(pFeature.get_Value(iColorField));
                        sValue += ("," + sColor);
                    }


                    bReped = false;
                    for (int i = 0; i < pRenderer.ValueCount; i++)
                    {
                        if (pRenderer.get_Value(i) == sValue)
                        {
                            bReped = true;
                            break;
                        }
                    }
                    if (!bReped)
                    {
                        // Searches the fill symbol class by the bare style name.
                        ISymbol pSymbol = GetSymbol(pStyleGaller, "Fill Symbols", sStyleName);
                        if (pSymbol == null)
                        {
                            IClone pCopy = pDefaultSymbol as IClone;
                            pSymbol = pCopy.Clone() as ISymbol;
                        }

                        if (iColorField != -1)
                        {
                            string sColor = Convert.ToString(pFeature.get_Value(iColorField));
                            IFillSymbol pFillSymbol = pSymbol as IFillSymbol;
                            // Sets only the fill colour; the outline of a gallery symbol keeps its
                            // own colour.
                            pFillSymbol.Color = GetColor(m_cm3, sColor);
                        }

                        pRenderer.AddValue(sValue, "", pSymbol);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                LogHelper.WriteLog(e.Message, e);
                return false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pCursor);
            }

            pGFLyr.Renderer = pRenderer as IFeatureRenderer;
            IRendererPropertyPage pRendPage = new CombiUniqueValuePropertyPage() as IRendererPropertyPage;
            pGFLyr.RendererPropertyPageClassID = pRendPage.ClassID;
            return true;
        }
        /// <summary>
        /// 解析颜色值
        /// </summary>
        /// <param name="cm">颜色的类型，指CMYK或RGB</param>
        /// <param name="sColor">颜色值</param>
        /// <returns></returns>
        public static IColor GetColor(m2sColorModel cm, string sColor)
        {
            IColor pColor = null;
            IRgbColor tmpColor = new RgbColor();
            tmpColor.RGB = (int)8421504;
            pColor = tmpColor as IColor;
            if (cm == m2sColorModel.m2sColorRGB)
            {
                if (sColor.Length == 8)//8位
                {
                    IRgbColor pRGBColor = new RgbColorClass();

                    // Pairs are read right to left, so '00336699' gives red 0x99 (153), green 0x66
                    // (102) and blue 0x33 (51).
                    pRGBColor.Red = Convert.ToInt32(sColor.Substring(6, 2), 16);
                    pRGBColor.Green = Convert.ToInt32(sColor.Substring(4, 2), 16);
                    pRGBColor.Blue = Convert.ToInt32(sColor.Substring(2, 2), 16);
                    pRGBColor.Transparency = 255;

                    pColor = pRGBColor as IColor;
                }
            }
            else if (cm == m2sColorModel.m2sColorCMYK)
            {
                if (sColor.Length == 10)//10位
                {
                    ICmykColor pCMYKColor = new CmykColorClass();

                    // Pairs are read left to right: '0010203040' gives cyan 16, magenta 32, yellow
                    // 48 and black 64.
                    pCMYKColor.Cyan = Convert.ToInt32(sColor.Substring(2, 2), 16);
                    pCMYKColor.Magenta = Convert.ToInt32(sColor.Substring(4, 2), 16);
                    pCMYKColor.Yellow = Convert.ToInt32(sColor.Substring(6, 2), 16);
                    pCMYKColor.Black = Convert.ToInt32(sColor.Substring(8, 2), 16);

                    pColor = pCMYKColor as IColor;
                }
            }
            return pColor;
        }

        /// <summary>
        /// Returns the first item of the given gallery class whose name equals symbolName exactly
        /// (an ordinal, case-sensitive comparison), or null when none matches or the lookup throws;
        /// callers treat null as use the default.
        /// </summary>
        private ISymbol GetSymbol(IStyleGallery pStyleGaller, string sGalleryClassName, string symbolName)
        {
            try
            {
                ISymbol pSymbol = null;
                // Empty style-set and category arguments ask for every item of the class.
                IEnumStyleGalleryItem pEnumItem = pStyleGaller.get_Items(sGalleryClassName, "", "");
                pEnumItem.Reset();
                IStyleGalleryItem pStyleGaleItem = pEnumItem.Next();

                while (pStyleGaleItem != null)
                {
                    if (pStyleGaleItem.Name == symbolName)
                    {
                        pSymbol = pStyleGaleItem.Item as ISymbol;
                        break;
                    }
                    pStyleGaleItem = pEnumItem.Next();
                }

                // Reached only on the success path; an exception skips it and is logged in the
                // catch instead of reaching the caller.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pEnumItem);

                return pSymbol;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(e.Message, e);
                return null;
            }
        }
        #endregion
    }
}
