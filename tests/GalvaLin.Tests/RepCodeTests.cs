/*
 * Covers the button that styles layers from a code field: each M2S_SYMBOL value is a 32-digit hex
 * code whose first four digits give a gallery symbol number, the next eight a CMYK colour, and
 * digits 21 to 24 a size in hundredths of a millimetre. Gallery adds style items, Add builds
 * layers, and rendering is driven either by clicking btnRepCode and answering DlgRepCode or by
 * calling the private RenderAllLayersCode through Render. Rules that map a symbol number to
 * another gallery name live in three dictionaries on the button, read with Rules and filled by
 * LoadRules. The later tests check that rules apply only behind the licence check and that
 * btnRepProperty clears them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using Xunit;

namespace GalvaLin.Tests
{
    public class RepCodeTests
    {
        /// <summary>
        /// The code field used by every layer here, unless a test gives a layer another field.
        /// </summary>
        const string Field = "M2S_SYMBOL";
        // symbol 0x000C, CMYK 64 00 32 0A, size 0x0100 (2.56 mm)
        const string C1 = "000C6400320A000000000100FFFFFFFF";
        // symbol 0x00ff, CMYK 0a 14 1e 28, size 0
        const string C2 = "00ff0a141e28ffffffff000000000000";
        // symbol 0x0100, CMYK 0, size 0xFFFF
        const string C3 = "01000000000000000000FFFF00000000";

        public RepCodeTests()
        {
            // Each test starts from arithmetic, so a geographic result can only come from the
            // test's own setting.
            pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;
        }

        /// <summary>Gallery items of each name in the marker, line and fill classes.</summary>
        static void Gallery(params string[] names)
        {
            IStyleGallery g = new StyleGalleryClass();
            foreach (string name in names)
            {
                // Each name gets a marker, a line and a fill item, so a symbol of that name exists
                // whatever the layer's geometry.
                foreach (ISymbol symbol in new ISymbol[] { new SimpleMarkerSymbolClass(), new SimpleLineSymbolClass(), new SimpleFillSymbolClass() })
                {
                    g.AddItem(new ServerStyleGalleryItemClass() { Name = name, Category = "Default", Item = symbol });
                }
            }
        }

        /// <summary>The gallery item a symbol was read from, as the stand-in describes it; null for the default.</summary>
        static string From(ISymbol symbol)
        {
            Match m = Regex.Match(symbol.ToString(), "from '([^']*)'");
            return m.Success ? m.Groups[1].Value : null;
        }

        static UniqueValueRendererClass Unique(FeatureLayerClass layer)
        {
            return Assert.IsType<UniqueValueRendererClass>(layer.Renderer);
        }

        static string[] Values(FeatureLayerClass layer)
        {
            UniqueValueRendererClass uv = Unique(layer);
            // Values come in the order the renderer holds them; the tests compare this to the
            // order in which codes first appear.
            return Enumerable.Range(0, uv.ValueCount).Select(uv.get_Value).ToArray();
        }

        static int[] Cmyk(IColor color)
        {
            // Fails the test unless the colour comes through as CMYK.
            ICmykColor c = Assert.IsAssignableFrom<ICmykColor>(color);
            return new[] { c.Cyan, c.Magenta, c.Yellow, c.Black };
        }

        static FeatureLayerClass Add(IMap map, string name, esriGeometryType shape, string fields, params object[][] rows)
        {
            FeatureLayerClass layer = Host.Layer(name, shape, fields, rows);
            map.AddLayer(layer);
            return layer;
        }

        static Ui Render(btnRepCode button, IMap map, string rotateField)
        {
            // Skips the dialog and passes map, code field and angle field straight in; Ui.Run
            // still closes any message boxes and keeps their text.
            return Ui.Run(() => Host.Call(button, "RenderAllLayersCode", map, Field, rotateField));
        }

        static Dictionary<string, string> Rules(btnRepCode button, string name)
        {
            // Non-public dictionaries reached by reflection; dicMarkSymbol, dicLineSymbol and
            // dicFillSymbol hold number-to-name rules for markers, lines and fills.
            return Host.Field<Dictionary<string, string>>(button, name);
        }

        /// <summary>Loads the match rules text into the button's dictionaries through DlgRepCode, behind its licence check.</summary>
        static void LoadRules(btnRepCode button, string text)
        {
            // A unique temporary .mch file, deleted in finally even if loading throws.
            string mch = Path.Combine(Path.GetTempPath(), "galvalin-" + System.Guid.NewGuid().ToString("N") + ".mch");
            File.WriteAllText(mch, text);
            try
            {
                // The dialog gets the button's own dictionaries, so loading fills them in place,
                // and they stay filled after the dialog is disposed.
                using (DlgRepCode dlg = new DlgRepCode(Rules(button, "dicMarkSymbol"), Rules(button, "dicLineSymbol"), Rules(button, "dicFillSymbol")))
                {
                    Host.Call(dlg, "LoadMatchFile", mch);
                }
            }
            finally
            {
                File.Delete(mch);
            }
        }

        static string Text(Dictionary<string, string> rules)
        {
            // Pairs joined as key=value with commas, for example "12=Tree".
            return string.Join(",", rules.Select(r => r.Key + "=" + r.Value));
        }

        [Fact]
        public void RepCodeGivesEachLayerOneClassPerCode()
        {
            IMap map = Host.NewMap();
            // Only "12" exists, matching C1's symbol 0x000C; C3's 0x0100 is 256, which has no
            // item, so that class falls back to a default circle.
            Gallery("12");
            FeatureLayerClass wells = Add(map, "Wells", esriGeometryType.esriGeometryPoint, Field + ",M2S_ANGLE",
                new object[] { C1, 30 }, new object[] { C3, 0 });
            FeatureLayerClass roads = Host.Layer("Roads", esriGeometryType.esriGeometryPolyline, Field, new object[] { C1 });
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            group.Add(roads);
            map.AddLayer(group);
            FeatureLayerClass lakes = Add(map, "Lakes", esriGeometryType.esriGeometryPolygon, Field, new object[] { C1 });

            Ui ui = Ui.Click(new btnRepCode(), form =>
            {
                ((DlgRepCode)form).tbRepField.Text = Field;
                Host.Press(form, "buttonOK");
            });

            Assert.Empty(ui.Messages);
            UniqueValueRendererClass uv = Unique(wells);
            Assert.Equal(Field, uv.get_Field(0));
            Assert.Equal(new[] { C1, C3 }, Values(wells));
            // The label is the first twelve hex digits, symbol and colour, without the size or the
            // rest.
            Assert.Equal("000C6400320A", uv.get_Label(C1));
            Assert.False(uv.UseDefaultSymbol);
            Assert.Equal("12", From(uv.get_Symbol(C1)));
            Assert.Equal(esriSimpleMarkerStyle.esriSMSCircle, Assert.IsType<SimpleMarkerSymbolClass>(uv.get_Symbol(C3)).Style);
            Assert.Null(From(uv.get_Symbol(C3)));
            // The answer sets no angle field, and the renderer carries none even though Wells has
            // M2S_ANGLE.
            Assert.Null(uv.RotationField);
            // The layer's property page is set to the unique-value page, matching its new
            // renderer.
            Assert.Equal(new UniqueValuePropertyPageClass().ClassID.Value, wells.RendererPropertyPageClassID.Value);
            Assert.Equal("12", From(Unique(roads).get_Symbol(C1)));
            Assert.Equal("12", From(Unique(lakes).get_Symbol(C1)));
            // C1's colour bytes 0x64, 0x00, 0x32 and 0x0A come out as CMYK 100, 0, 50 and 10.
            Assert.Equal(new[] { 100, 0, 50, 10 }, Cmyk(((IFillSymbol)Unique(lakes).get_Symbol(C1)).Color));
        }

        /// <summary>
        /// Size goes from hundredths of a millimetre to points: C1's 0x0100 is 256, so 2.56 mm
        /// times 2.83464567; C2's 0 is raised to 1.0, and C3's 0xFFFF, 655.35 mm, is capped at
        /// 100.0. Symbol numbers 12 and 255 find gallery items, while 256 does not and gives null.
        /// </summary>
        [Theory]
        [InlineData(C1, "12", new[] { 100, 0, 50, 10 }, 2.56 * 2.83464567)]
        [InlineData(C2, "255", new[] { 10, 20, 30, 40 }, 1.0)]
        [InlineData(C3, null, new[] { 0, 0, 0, 0 }, 100.0)]
        public void CodeGivesSymbolNumberCmykColourAndClampedSize(string code, string item, int[] cmyk, double size)
        {
            IMap map = Host.NewMap();
            Gallery("12", "255");
            FeatureLayerClass point = Add(map, "P", esriGeometryType.esriGeometryPoint, Field, new object[] { code });
            FeatureLayerClass line = Add(map, "L", esriGeometryType.esriGeometryPolyline, Field, new object[] { code });
            FeatureLayerClass fill = Add(map, "A", esriGeometryType.esriGeometryPolygon, Field, new object[] { code });

            // "[空]" is passed as the angle field, and no layer here is expected to rotate.
            Render(new btnRepCode(), map, "[空]");

            IMarkerSymbol marker = (IMarkerSymbol)Unique(point).get_Symbol(code);
            ILineSymbol stroke = (ILineSymbol)Unique(line).get_Symbol(code);
            IFillSymbol area = (IFillSymbol)Unique(fill).get_Symbol(code);
            Assert.Equal(new[] { item, item, item }, new[] { From((ISymbol)marker), From((ISymbol)stroke), From((ISymbol)area) });
            // Line width follows the same size rule as marker size.
            Assert.Equal(size, marker.Size, 6);
            Assert.Equal(size, stroke.Width, 6);
            Assert.Equal(new[] { cmyk, cmyk, cmyk }, new[] { Cmyk(marker.Color), Cmyk(stroke.Color), Cmyk(area.Color) });
        }

        [Theory]
        [InlineData(esriGeometryType.esriGeometryPoint)]
        [InlineData(esriGeometryType.esriGeometryPolyline)]
        [InlineData(esriGeometryType.esriGeometryPolygon)]
        public void RepeatedCodesGiveOneClassAndOtherLengthsNone(esriGeometryType shape)
        {
            IMap map = Host.NewMap();
            // C1 is repeated, and there are an empty string, a null, a 12-digit prefix and a
            // 33-digit code; only the two distinct 32-digit codes become classes, in first-seen
            // order.
            FeatureLayerClass codes = Add(map, "X", shape, Field, new object[] { C1 }, new object[] { C2 }, new object[] { C1 },
                new object[] { "" }, new object[] { null }, new object[] { "000C6400320A" }, new object[] { C1 + "0" });
            // A layer with the field but only a null value still gets a unique-value renderer,
            // with no classes.
            FeatureLayerClass empty = Add(map, "Y", shape, Field, new object[] { null });
            // A layer without the field keeps its renderer untouched.
            FeatureLayerClass without = Add(map, "Z", shape, "OTHER", new object[] { C1 });
            IFeatureRenderer before = without.Renderer;

            Ui ui = Render(new btnRepCode(), map, "[空]");

            Assert.Empty(ui.Messages);
            Assert.Equal(new[] { C1, C2 }, Values(codes));
            Assert.Empty(Values(empty));
            Assert.Same(before, without.Renderer);
        }

        [Fact]
        public void InvisibleInvalidAndFieldlessLayersGiveTheMessage()
        {
            IMap map = Host.NewMap();
            // Each layer fails for a different reason: hidden, no feature class, or no M2S_SYMBOL
            // field inside a group; none of them is rendered, so one message naming the field is
            // expected.
            FeatureLayerClass hidden = Add(map, "Hidden", esriGeometryType.esriGeometryPoint, Field, new object[] { C1 });
            hidden.Visible = false;
            map.AddLayer(new FeatureLayerClass() { Name = "Broken" });
            FeatureLayerClass other = Host.Layer("Other", esriGeometryType.esriGeometryPolygon, "OTHER", new object[] { C1 });
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            group.Add(other);
            map.AddLayer(group);
            IFeatureRenderer hiddenBefore = hidden.Renderer, otherBefore = other.Renderer;

            // Only OK is pressed, so the code field is whatever the dialog starts with; the
            // expected message names M2S_SYMBOL.
            Ui ui = Ui.Click(new btnRepCode(), form => Host.Press(form, "buttonOK"));

            Assert.Equal(new[] { "所有可见图层中均未发现指定的参数编码字段[M2S_SYMBOL]！" }, ui.Messages);
            Assert.Same(hiddenBefore, hidden.Renderer);
            Assert.Same(otherBefore, other.Renderer);
        }

        [Fact]
        public void OkIsRefusedForAnEmptyField()
        {
            IMap map = Host.NewMap();
            FeatureLayerClass layer = Add(map, "P", esriGeometryType.esriGeometryPoint, Field, new object[] { C1 });
            IFeatureRenderer before = layer.Renderer;

            Ui ui = Ui.Click(new btnRepCode(), form =>
            {
                ((DlgRepCode)form).tbRepField.Text = "";
                // posted: the message box it raises must open outside the answering timer's tick
                Host.Press(form, "buttonOK");
            }, form => Host.Press(form, "buttonCancel"));

            // One message and an untouched renderer: the empty field is refused, and the second
            // answer cancels.
            Assert.Equal(new[] { "参数编码字段不能为空！" }, ui.Messages);
            Assert.Same(before, layer.Renderer);
        }

        [Fact]
        public void WithoutTheDongleRulesAreNotLoadedAndClearedAtOkAndRotationIsOff()
        {
            IMap map = Host.NewMap();
            Gallery("12", "Tree");
            FeatureLayerClass wells = Add(map, "Wells", esriGeometryType.esriGeometryPoint, Field + ",M2S_ANGLE", new object[] { C1, 30 });
            btnRepCode button = new btnRepCode();
            // A rule put in place before the click; without the licence it must not apply, so C1
            // still maps to item 12 rather than Tree.
            Rules(button, "dicMarkSymbol")["12"] = "Tree";
            bool angleEnabled = true;

            Ui ui = Ui.Click(button, form =>
            {
                // Read inside the answer while the dialog is open; the angle box is expected to be
                // disabled.
                angleEnabled = ((DlgRepCode)form).cmbFieldAngle.Enabled;
                // Loading without the licence raises the only message; once that box is closed, Ui
                // hands the dialog to the second answer, which presses OK.
                Host.Field<ToolStripButton>(form, "toolStripBtnLoad").PerformClick();
            }, form => Host.Press(form, "buttonOK"));

            Assert.Equal(new[] { "需要安装软件狗，才能运行高级功能！" }, ui.Messages);
            Assert.False(angleEnabled);
            Assert.Equal("12", From(Unique(wells).get_Symbol(C1)));
            Assert.Null(Unique(wells).RotationField);
        }

        [Fact]
        public void BehindTheLicenceLoadedRulesPickGallerySymbolsAndPointsWithTheFieldRotate()
        {
            IMap map = Host.NewMap();
            // Set directly because Render skips the dialog; the renderer's RotationType is
            // expected to follow it.
            pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolGeographic;
            Gallery("12", "Tree", "Rail", "Marsh");
            btnRepCode button = new btnRepCode();
            Rules(button, "dicMarkSymbol")["99"] = "Stale";
            LoadRules(button, "; rules\n[MarkSymbols]\n12=Tree\n12=Other\n[LineSymbols]\n12=Rail\n[FillSymbols]\n12=Marsh\n");
            // Only 12=Tree among the marker rules: the stale 99 entry is gone, the comment line is
            // skipped, and the repeated key 12=Other does not replace the first.
            Assert.Equal(new[] { "12=Tree", "12=Rail", "12=Marsh" },
                new[] { "dicMarkSymbol", "dicLineSymbol", "dicFillSymbol" }.Select(d => Text(Rules(button, d))));
            FeatureLayerClass wells = Add(map, "Wells", esriGeometryType.esriGeometryPoint, Field + ",M2S_ANGLE", new object[] { C1, 30 });
            FeatureLayerClass plain = Add(map, "Plain", esriGeometryType.esriGeometryPoint, Field, new object[] { C1 });
            FeatureLayerClass roads = Add(map, "Roads", esriGeometryType.esriGeometryPolyline, Field + ",M2S_ANGLE", new object[] { C1, 30 });
            FeatureLayerClass lakes = Add(map, "Lakes", esriGeometryType.esriGeometryPolygon, Field, new object[] { C1 });

            // The rule used depends on geometry: the marker rule for both point layers, then the
            // line and fill rules for the others.
            Render(button, map, "M2S_ANGLE");

            Assert.Equal(new[] { "Tree", "Tree", "Rail", "Marsh" },
                new[] { wells, plain, roads, lakes }.Select(l => From(Unique(l).get_Symbol(C1))));
            // Only Wells rotates: Plain lacks M2S_ANGLE, and Roads is a line layer even though it
            // has the field.
            Assert.Equal("M2S_ANGLE", Unique(wells).RotationField);
            Assert.Equal(esriSymbolRotationType.esriRotateSymbolGeographic, Unique(wells).RotationType);
            Assert.Null(Unique(plain).RotationField);
            Assert.Null(Unique(roads).RotationField);
        }

        [Fact]
        public void ANonHexCodeLeavesEachLayerAndTheLineAndPolygonShowTheError()
        {
            IMap map = Host.NewMap();
            // Keeps C1's length but makes the four symbol digits non-hex.
            string bad = "XYZW" + C1.Substring(4);
            FeatureLayerClass point = Add(map, "P", esriGeometryType.esriGeometryPoint, Field, new object[] { C1 }, new object[] { bad });
            FeatureLayerClass line = Add(map, "L", esriGeometryType.esriGeometryPolyline, Field, new object[] { C1 }, new object[] { bad });
            FeatureLayerClass fill = Add(map, "A", esriGeometryType.esriGeometryPolygon, Field, new object[] { C1 }, new object[] { bad });
            IFeatureRenderer pointBefore = point.Renderer, lineBefore = line.Renderer, fillBefore = fill.Renderer;

            Ui ui = Render(new btnRepCode(), map, "[空]");

            // The line and polygon layers each report the error and the point layer stays silent;
            // the third message is the nothing-found one, because the bad row left every layer
            // unrendered even though its C1 row is valid.
            Assert.Equal(3, ui.Messages.Count);
            Assert.Contains("未发现", ui.Messages[2]);
            Assert.Same(pointBefore, point.Renderer);
            Assert.Same(lineBefore, line.Renderer);
            Assert.Same(fillBefore, fill.Renderer);
        }

        [Fact]
        public void RulesLoadedForRepCodeServeTheStyleButtonsUntilRepPropertyClearsThem()
        {
            IMap map = Host.NewMap();
            Gallery("Rail", "7");
            // LTYPE holds plain symbol numbers, read by the line style button.
            FeatureLayerClass roads = Add(map, "Roads", esriGeometryType.esriGeometryPolyline, "LTYPE", new object[] { "7" });
            // Loaded through a separate btnRepCode yet expected to steer btnRepStyleLine, so the
            // rules are shared beyond one button; Host.NewMap empties pubMap's dictionaries at the
            // start of the test.
            LoadRules(new btnRepCode(), "[LineSymbols]\n7=Rail\n");
            System.Func<string> styleLine = () =>
            {
                Ui.Click(new btnRepStyleLine(), form =>
                {
                    ((DlgRepStyleLine)form).tbFieldStyle.Text = "LTYPE";
                    Host.Press(form, "buttonOK");
                });
                return From(Unique(roads).get_Symbol("7"));
            };

            Assert.Equal("Rail", styleLine());
            // After btnRepProperty is clicked with no answers, the rule is expected to be gone, so
            // the line falls back to gallery item 7.
            Ui.Click(new btnRepProperty());
            Assert.Equal("7", styleLine());
        }
    }
}
