/*
 * Applies a unique-value renderer to every visible point, polyline and polygon layer, classifying
 * features by a 32-character hex code field chosen in DlgRepCode. OnClick reads the code field and
 * the optional rotation field, suspends drawing and events, and calls RenderAllLayersCode. That
 * method sends each layer by geometry type to one of three Render...WithLegendCode methods. Each
 * of these scans all features, builds one symbol per distinct code from its hex parts, and
 * replaces the layer's renderer only if the scan succeeds. The count of successes decides whether
 * a warning is shown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.CartographyTools;

namespace GalvaLin
{
    public class btnRepCode : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public btnRepCode()
        {
        }

        protected override void OnClick()
        {
            IMap map = ArcMap.Document.FocusMap;
            // There is nothing to render on an empty map; OnUpdate disables the button in that
            // case too.
            if (map.LayerCount <= 0)
                return;

            DlgRepCode dialog = new DlgRepCode();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                ESRI.ArcGIS.esriSystem.IStatusBar pStatusBar = ArcMap.Application.StatusBar;
                pStatusBar.set_Message(0, "正在设置图层样式...");
                pStatusBar.ProgressAnimation.Show();
                pStatusBar.PlayProgressAnimation(true);
                // Drawing and events are held while every layer's renderer is replaced, so the map
                // redraws once when both are released below.
                map.DelayDrawing(true);
                map.DelayEvents(true);
                string sRepField = dialog.tbRepField.Text;
                string sRotateField = dialog.cmbFieldAngle.Text;
                RenderAllLayersCode(map, sRepField, sRotateField);
                map.DelayEvents(false);
                map.DelayDrawing(false);

                // UpdateContents rebuilds the table of contents so the new unique value legends
                // show.
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();

                pStatusBar.PlayProgressAnimation(false);
                pStatusBar.ProgressAnimation.Hide();
                pStatusBar.set_Message(0, "完成样式配置");
            }

        }
        protected override void OnUpdate()
        {
            IMap map = ArcMap.Document.FocusMap;
            this.Enabled = map.LayerCount > 0;
        }

        /// <summary>
        /// Builds a unique-value renderer for a point layer, with one class per distinct valid code
        /// and an optional rotation field. It returns false when the code field is missing or a
        /// code cannot be parsed, which leaves the layer's old renderer in place.
        /// </summary>
        private bool RenderPointLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode, string sRotateField, IStyleGallery pStyleGaller)
        {
            int nCodeIndex = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (-1 == nCodeIndex)
                return false;

            // Features whose code matches no class fall back to a black circle of size 6, which
            // every class symbol is also cloned from.
            IRgbColor pDefColor = new RgbColorClass();
            pDefColor.RGB = 0;
            ISimpleMarkerSymbol pDefSymbol = new SimpleMarkerSymbolClass();
            pDefSymbol.Style = esriSimpleMarkerStyle.esriSMSCircle;
            pDefSymbol.Size = 6;
            pDefSymbol.Color = pDefColor;

            IUniqueValueRenderer pRender = new UniqueValueRendererClass();
            pRender.FieldCount = 1;
            pRender.set_Field(0, strLegendCode);
            pRender.DefaultSymbol = pDefSymbol as ISymbol;
            pRender.UseDefaultSymbol = true;

            IFeatureCursor pCursor = pGFLyr.FeatureClass.Search(null, true);
            IFeature pFeature;
            try
            {
                while ((pFeature = pCursor.NextFeature()) != null)
                {
                    // Null field values convert to an empty string, so they get no class and draw
                    // with the default symbol, like any code that is not exactly 32 characters
                    // long.
                    string sCode = Convert.ToString(pFeature.get_Value(nCodeIndex));
                    if (sCode.Length != 32)
                        continue;

                    bool bExist = false;
                    // A linear search over the classes already added gives each distinct code
                    // exactly one class; identical codes on later features are skipped.
                    for (int i = 0; i < pRender.ValueCount; i++)
                    {
                        if (pRender.get_Value(i) == sCode)
                        {
                            bExist = true;
                            break;
                        }
                    }
                    if (bExist)
                        continue;

                    // Chars 0-3 are a hex symbol id used only in the label, e.g. 0102 gives 258;
                    // non-hex text throws FormatException, which ends the scan in the catch below.
                    uint nSymbolId = Convert.ToUInt32(sCode.Substring(0, 4), 16);
                    string sSymbolId = Convert.ToString(nSymbolId);

                    ICmykColor pColor = new CmykColorClass();
                    // Chars 4-11 are four hex bytes for cyan, magenta, yellow and black; chars
                    // 12-19 are not read.
                    pColor.Cyan = Convert.ToInt32(sCode.Substring(4, 2), 16);
                    pColor.Magenta = Convert.ToInt32(sCode.Substring(6, 2), 16);
                    pColor.Yellow = Convert.ToInt32(sCode.Substring(8, 2), 16);
                    pColor.Black = Convert.ToInt32(sCode.Substring(10, 2), 16);

                    // Chars 20-23 give the size: 00C8 is 200, and 0.01 * 200 * 2.83464567 is about
                    // 5.669, which stays inside the 0.001 to 500 clamp.
                    double dblSize = Convert.ToInt32(sCode.Substring(20, 4), 16);
                    dblSize = 0.01 * dblSize * 2.83464567;
                    if (dblSize < 0.001)
                        dblSize = 0.001;
                    else if (dblSize > 500)
                        dblSize = 500;
                    // The format drops a leading zero and keeps up to four decimals, so 5.66929
                    // prints as 5.6693 and 0.7087 as .7087.
                    string sSize = string.Format("{0:####.####}", dblSize);

                    IMarkerSymbol pSymbol = (pDefSymbol as IClone).Clone() as IMarkerSymbol;
                    pSymbol.Size = dblSize;
                    pSymbol.Color = pColor;
                    pRender.AddValue(sCode, strLegendCode, pSymbol as ISymbol);
                    // The legend label joins the decimal id, the eight CMYK hex digits and the
                    // size, e.g. 258,0x00FF8000,5.6693.
                    pRender.set_Label(sCode, sSymbolId + ",0x" + sCode.Substring(4, 8) + "," + sSize);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                // The recycling cursor is released on every exit from the scan, including after a
                // parse error.
                Marshal.ReleaseComObject(pCursor);
            }

            // The dialog's [空] entry means no rotation field.
            if (sRotateField == "[空]")
                sRotateField = "";

            // Rotation is set only when the named field exists in this layer; otherwise the
            // renderer is applied without it.
            if (sRotateField.Length > 0 && pGFLyr.FeatureClass.FindField(sRotateField) >= 0)
            {
                IRotationRenderer2 pRotRender = pRender as IRotationRenderer2;
                if (pRotRender != null)
                {
                    // Only the Z axis is driven, by an expression that names the field in
                    // brackets; the rotation type comes from pubMap.Type_Rotation.
                    string sExpression = "[" + sRotateField + "]";
                    pRotRender.SymbolRotation3DRotationTypeZ = pubMap.Type_Rotation;
                    pRotRender.SetSymbolRotation3DFlags(esriSymbolRotation3DFlags.esriSymbolRotation3DNone,
                        esriSymbolRotation3DFlags.esriSymbolRotation3DNone,
                        esriSymbolRotation3DFlags.esriSymbolRotation3DExpression);
                    pRotRender.SetSymbolRotation3DExpressions("", "", sExpression);
                }
            }

            pGFLyr.Renderer = pRender as IFeatureRenderer;
            // Pointing the layer at the unique value property page lets the layer properties
            // dialog edit the new renderer.
            IRendererPropertyPage pPage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pPage.ClassID;
            return true;
        }

        /// <summary>
        /// Runs the same scan as the point version, but the line width also scales by a ratio held
        /// in the code and no rotation is applied. A parse error is shown in a message box as well
        /// as logged.
        /// </summary>
        private bool RenderPolylineLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode, IStyleGallery pStyleGaller)
        {
            IRgbColor pDefColor = new RgbColorClass();
            pDefColor.RGB = 0;
            ISimpleLineSymbol pDefSymbol = new SimpleLineSymbolClass();
            pDefSymbol.Style = esriSimpleLineStyle.esriSLSSolid;
            pDefSymbol.Width = 1;
            pDefSymbol.Color = pDefColor;

            IUniqueValueRenderer pRender = new UniqueValueRendererClass();
            pRender.FieldCount = 1;
            pRender.set_Field(0, strLegendCode);
            pRender.DefaultSymbol = pDefSymbol as ISymbol;
            pRender.UseDefaultSymbol = true;

            IFeatureCursor pCursor = pGFLyr.FeatureClass.Search(null, true);
            int nCodeIndex = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (-1 == nCodeIndex)
                return false;

            IFeature pFeature;
            try
            {
                while ((pFeature = pCursor.NextFeature()) != null)
                {
                    string sCode = Convert.ToString(pFeature.get_Value(nCodeIndex));
                    if (sCode.Length != 32)
                        continue;

                    bool bExist = false;
                    for (int i = 0; i < pRender.ValueCount; i++)
                    {
                        if (pRender.get_Value(i) == sCode)
                        {
                            bExist = true;
                            break;
                        }
                    }
                    if (bExist)
                        continue;

                    uint nSymbolId = Convert.ToUInt32(sCode.Substring(0, 4), 16);
                    // The id is split into its high and low bytes for the label, e.g. 0102 gives
                    // 1_2.
                    string sSymbolId = Convert.ToString(nSymbolId >> 8) + "_" + Convert.ToString(nSymbolId & 0xFF);

                    ICmykColor pColor = new CmykColorClass();
                    pColor.Cyan = Convert.ToInt32(sCode.Substring(4, 2), 16);
                    pColor.Magenta = Convert.ToInt32(sCode.Substring(6, 2), 16);
                    pColor.Yellow = Convert.ToInt32(sCode.Substring(8, 2), 16);
                    pColor.Black = Convert.ToInt32(sCode.Substring(10, 2), 16);

                    double dblWidth = Convert.ToInt32(sCode.Substring(20, 4), 16);
                    // Chars 24-27 are a denominator and chars 28-31 a numerator; each is raised to
                    // 1 when zero, so the ratio never divides by zero.
                    double dblDenominator = Convert.ToInt32(sCode.Substring(24, 4), 16);
                    if (dblDenominator < 1)
                        dblDenominator = 1;
                    double dblNumerator = Convert.ToInt32(sCode.Substring(28, 4), 16);
                    if (dblNumerator < 1)
                        dblNumerator = 1;
                    // For width 0032, denominator 0002 and numerator 0001: 0.01 * 50 * 2.83464567
                    // * 1 / 2 is about 0.7087, inside the 0.001 to 500 clamp.
                    dblWidth = 0.01 * dblWidth * 2.83464567 * dblNumerator / dblDenominator;
                    if (dblWidth < 0.001)
                        dblWidth = 0.001;
                    else if (dblWidth > 500)
                        dblWidth = 500;
                    string sWidth = string.Format("{0:####.####}", dblWidth);

                    ILineSymbol pSymbol = (pDefSymbol as IClone).Clone() as ILineSymbol;
                    pSymbol.Width = dblWidth;
                    pSymbol.Color = pColor;
                    pRender.AddValue(sCode, strLegendCode, pSymbol as ISymbol);
                    pRender.set_Label(sCode, sSymbolId + ",0x" + sCode.Substring(4, 8) + "," + sWidth);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                Marshal.ReleaseComObject(pCursor);
            }

            pGFLyr.Renderer = pRender as IFeatureRenderer;
            IRendererPropertyPage pPage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pPage.ClassID;
            return true;
        }

        /// <summary>
        /// In the polygon version only the colour is taken from the code, so the label has no size
        /// part.
        /// </summary>
        private bool RenderPolygonLayerWithLegendCode(IGeoFeatureLayer pGFLyr, string strLegendCode, IStyleGallery pStyleGaller)
        {
            IRgbColor pDefColor = new RgbColorClass();
            // The default fill uses this fixed RGB value and a zero-width outline, which the class
            // symbols inherit through Clone.
            pDefColor.RGB = 12708095;
            ISimpleFillSymbol pDefSymbol = new SimpleFillSymbolClass();
            pDefSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
            pDefSymbol.Outline.Width = 0;
            pDefSymbol.Color = pDefColor;

            IUniqueValueRenderer pRender = new UniqueValueRendererClass();
            pRender.FieldCount = 1;
            pRender.set_Field(0, strLegendCode);
            pRender.DefaultSymbol = pDefSymbol as ISymbol;
            pRender.UseDefaultSymbol = true;

            IFeatureCursor pCursor = pGFLyr.FeatureClass.Search(null, true);
            int nCodeIndex = pGFLyr.FeatureClass.FindField(strLegendCode);
            if (-1 == nCodeIndex)
                return false;

            IFeature pFeature;
            try
            {
                while ((pFeature = pCursor.NextFeature()) != null)
                {
                    string sCode = Convert.ToString(pFeature.get_Value(nCodeIndex));
                    if (sCode.Length != 32)
                        continue;

                    bool bExist = false;
                    for (int i = 0; i < pRender.ValueCount; i++)
                    {
                        if (pRender.get_Value(i) == sCode)
                        {
                            bExist = true;
                            break;
                        }
                    }
                    if (bExist)
                        continue;

                    uint nSymbolId = Convert.ToUInt32(sCode.Substring(0, 4), 16);
                    string sSymbolId = Convert.ToString(nSymbolId);

                    ICmykColor pColor = new CmykColorClass();
                    pColor.Cyan = Convert.ToInt32(sCode.Substring(4, 2), 16);
                    pColor.Magenta = Convert.ToInt32(sCode.Substring(6, 2), 16);
                    pColor.Yellow = Convert.ToInt32(sCode.Substring(8, 2), 16);
                    pColor.Black = Convert.ToInt32(sCode.Substring(10, 2), 16);

                    IFillSymbol pSymbol = (pDefSymbol as IClone).Clone() as IFillSymbol;
                    pSymbol.Color = pColor;
                    pRender.AddValue(sCode, strLegendCode, pSymbol as ISymbol);
                    pRender.set_Label(sCode, sSymbolId + ",0x" + sCode.Substring(4, 8));
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message, ex);
                return false;
            }
            finally
            {
                Marshal.ReleaseComObject(pCursor);
            }

            pGFLyr.Renderer = pRender as IFeatureRenderer;
            IRendererPropertyPage pPage = new UniqueValuePropertyPageClass();
            pGFLyr.RendererPropertyPageClassID = pPage.ClassID;
            return true;
        }

        /// <summary>
        /// Visits matching layers inside group layers too, renders each visible point, polyline or
        /// polygon layer, and counts successes; layers of other geometry types are left unchanged.
        /// </summary>
        private void RenderAllLayersCode(IMap pMap, string sRepField, string sRotateField)
        {
            IStyleGallery pStyleGallery = new ESRI.ArcGIS.Framework.StyleGalleryClass();
            UID pUid = new UIDClass();
            pUid.Value = "{E156D7E5-22AF-11D3-9F99-00C04F6BC78E}";

            int nRendered = 0;
            // Every layer returned must cast to IGeoFeatureLayer, since pGFLyr is used below
            // without a null check.
            IEnumLayer pLayers = pMap.get_Layers(pUid, true);
            pLayers.Reset();
            ILayer pLayer;
            while ((pLayer = pLayers.Next()) != null)
            {
                IGeoFeatureLayer pGFLyr = pLayer as IGeoFeatureLayer;
                // Invalid or hidden layers, and layers without a feature class, are skipped and
                // not counted.
                if (!pGFLyr.Valid || !pGFLyr.Visible || pGFLyr.FeatureClass == null)
                    continue;

                esriGeometryType shapeType = pGFLyr.FeatureClass.ShapeType;
                if (shapeType == esriGeometryType.esriGeometryPoint)
                {
                    if (RenderPointLayerWithLegendCode(pGFLyr, sRepField, sRotateField, pStyleGallery))
                        nRendered++;
                }
                else if (shapeType == esriGeometryType.esriGeometryPolyline)
                {
                    if (RenderPolylineLayerWithLegendCode(pGFLyr, sRepField, pStyleGallery))
                        nRendered++;
                }
                else if (shapeType == esriGeometryType.esriGeometryPolygon)
                {
                    if (RenderPolygonLayerWithLegendCode(pGFLyr, sRepField, pStyleGallery))
                        nRendered++;
                }
            }

            // The warning appears only when no layer was rendered, for example when no layer has
            // the code field.
            if (nRendered == 0)
            {
                MessageBox.Show("未发现指定的参数编码字段[" + sRepField + "]或参数错误！", "编码符号化",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
