/*
 * Drives the style-rendering buttons end to end. Each test builds feature layers and gallery
 * items, clicks a button through Ui, fills the dialog that opens and presses OK. It then reads
 * back the unique-value renderer each layer ends up with, checking keys, field lists, symbol
 * sizes, colours and rotation along with the message boxes shown. Gallery items added by Item are
 * what the buttons find by name. pubMap's rotation and colour model are shared settings that tests
 * set before a click and assert after it. The match button is driven both through its dialog and
 * by calling RenderAllLayersStyle directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Xunit;

namespace GalvaLin.Tests
{
    public class RepStyleTests
    {
        /// <summary>
        /// The geometry types are consts so they can be passed to InlineData, which only accepts
        /// constant arguments.
        /// </summary>
        const esriGeometryType Pt = esriGeometryType.esriGeometryPoint;
        const esriGeometryType Ln = esriGeometryType.esriGeometryPolyline;
        const esriGeometryType Pg = esriGeometryType.esriGeometryPolygon;
        /// <summary>
        /// Text the button is expected to show as its last message when no layer could be styled;
        /// it is compared verbatim.
        /// </summary>
        const string NothingFound = "所有可见图层中均未发现指定的图例！";

        [Fact]
        public void RepStyleGivesPointLineAndPolygonLayersGallerySymbolsByName()
        {
            IMap map = Host.NewMap();
            // Gallery names are what the style field values must match: "Tree" matches the points
            // directly, while the line item "Road_2" has to be built from two fields.
            Item("Tree", new SimpleMarkerSymbolClass() { Style = esriSimpleMarkerStyle.esriSMSCircle, Size = 12 });
            Item("Road_2", new SimpleLineSymbolClass() { Width = 3 });
            Item("Lake", new SimpleFillSymbolClass());
            // The two Tree rows differ only in ANGLE, which is not a renderer field, so they
            // collapse into one unique value; Rock has no gallery item and falls back to another
            // marker.
            FeatureLayerClass pts = Host.Layer("pts", Pt, "STYLE,COLOR,SIZE,ANGLE",
                new object[] { "Tree", "00336699", 10.0, 30.0 }, new object[] { "Tree", "00336699", 10.0, 45.0 },
                new object[] { "Rock", "00336699", 1.5, 0.0 });
            FeatureLayerClass lines = Host.Layer("lines", Ln, "LTYPE,LTYPE2,LCOLOR", new object[] { "Road", 2, "0010203040" });
            FeatureLayerClass polys = Host.Layer("polys", Pg, "FTYPE,FCOLOR", new object[] { "Lake", "00FF0000" });
            map.AddLayer(pts);
            map.AddLayer(lines);
            map.AddLayer(polys);
            // Arithmetic rotation is what makes the renderer add 90 to the angle expression
            // checked below.
            pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;

            Ui ui = Ui.Click(new btnRepStyle(), f =>
            {
                DlgRepStyle d = (DlgRepStyle)f;
                d.tbFieldStylePoint.Text = "STYLE";
                d.cmbColorPoint.Text = "COLOR";
                d.cmbSizePoint.Text = "SIZE";
                d.cmbFieldAngle.Text = "ANGLE";
                d.tbFieldStyleLine.Text = "LTYPE";
                d.tbFieldStyleFLine.Text = "LTYPE2";
                d.cmbColorLine.Text = "LCOLOR";
                // The line colour is read as CMYK here while points and polygons keep the RGB
                // reading, so "0010203040" gives C16,32,48,64.
                Host.Field<RadioButton>(d, "radioColorCMYK2").Checked = true;
                d.tbFieldStylePoly.Text = "FTYPE";
                d.cmbColorPoly.Text = "FCOLOR";
                Host.Press(d, "buttonOK");
            });

            Assert.Empty(ui.Messages);
            IUniqueValueRenderer r = Uv(pts);
            Assert.Equal(new[] { "STYLE", "COLOR", "SIZE" }, Fields(r));
            // Keys join the three field values with commas, one per distinct combination in
            // feature order; the SIZE value 10.0 is written as "10".
            Assert.Equal(new[] { "Tree,00336699,10", "Rock,00336699,1.5" }, Values(r));
            ISimpleMarkerSymbol tree = (ISimpleMarkerSymbol)r.get_Symbol("Tree,00336699,10");
            Assert.Contains("from 'Tree'", tree.ToString());
            // Colour text "00336699" is read after the leading "00" as blue 0x33, green 0x66 and
            // red 0x99, giving red 153, green 102, blue 51.
            Assert.Equal("153,102,51", Colour(tree.Color));
            // Sizes are scaled by 72/25.4 (millimetres to points): 10 gives 28.3464567 and 1.5
            // gives 4.25196851 below.
            Assert.Equal(28.3464567, tree.Size, 6);
            ISimpleMarkerSymbol rock = (ISimpleMarkerSymbol)r.get_Symbol("Rock,00336699,1.5");
            // With no "Rock" item in the gallery the symbol falls back to a diamond marker, still
            // sized from its field.
            Assert.Equal(esriSimpleMarkerStyle.esriSMSDiamond, rock.Style);
            Assert.Equal(4.25196851, rock.Size, 6);
            // The renderer rotates by ANGLE even though it is not a key field, and "+ 90" comes
            // from the arithmetic rotation set above.
            Assert.Equal("[ANGLE] + 90", ExpressionZ(r));

            IUniqueValueRenderer rl = Uv(lines);
            Assert.Equal(new[] { "LTYPE", "LTYPE2", "LCOLOR" }, Fields(rl));
            Assert.Equal(new[] { "Road,2,0010203040" }, Values(rl));
            // The key is built from LTYPE, LTYPE2 and LCOLOR, and the only line feature must
            // resolve to this symbol.
            Assert.Equal(1, Drawn(lines, rl.get_Symbol("Road,2,0010203040")));
            ILineSymbol road = (ILineSymbol)rl.get_Symbol("Road,2,0010203040");
            // "Road" and the LTYPE2 value 2 are joined with an underscore to reach the gallery
            // item "Road_2".
            Assert.Contains("from 'Road_2'", road.ToString());
            Assert.Equal("C16,32,48,64", Colour(road.Color));

            IUniqueValueRenderer rp = Uv(polys);
            Assert.Equal(new[] { "FTYPE", "FCOLOR" }, Fields(rp));
            // Only one polygon feature exists, so Single fetches its key without spelling it out.
            IFillSymbol lake = (IFillSymbol)rp.get_Symbol(Values(rp).Single());
            Assert.Contains("from 'Lake'", lake.ToString());
            // "00FF0000" puts 0xFF in the blue position, so the fill comes out pure blue.
            Assert.Equal("0,0,255", Colour(lake.Color));
        }

        [Fact]
        public void RepStyleScalesSizesToPointsAndClampsThem()
        {
            IMap map = Host.NewMap();
            // Every row shares style "A" so only the size separates the classes; the null row
            // checks the no-size case.
            FeatureLayerClass pts = Host.Layer("pts", Pt, "STYLE,SIZE", new object[] { "A", 0.0 }, new object[] { "A", 10.0 },
                new object[] { "A", 200.0 }, new object[] { "A", 0.5 }, new object[] { "A", 1.23456 }, new object[] { "A", null });
            map.AddLayer(pts);

            Ui ui = ClickRepStyle(d => d.cmbSizePoint.Text = "SIZE");

            Assert.Empty(ui.Messages);
            IUniqueValueRenderer r = Uv(pts);
            // Each key holds the size as the renderer reads it, so every feature is drawn by its own class;
            // a null size keeps the symbol's own size.
            Assert.Equal(new[] { "A,0", "A,10", "A,200", "A,0.5", "A,1.23456", "A," }, Values(r));
            // All six features are counted because each lands in its own class.
            Assert.Equal(6, Drawn(pts, Values(r).Select(r.get_Symbol).ToArray()));
            // Through the 72/25.4 factor, 10 gives 28.3464567, 0.5 gives 1.417322835 and 1.23456
            // gives 3.499540158; 0 is raised to 0.001, 200 (about 566.9 after scaling) is held at
            // 500, and the null row keeps the unmatched symbol's size of 4.
            Assert.Equal(new[] { 0.001, 28.3464567, 500, 1.417322835, 3.499540158, 4 }, Values(r).Select(v => Math.Round(((IMarkerSymbol)r.get_Symbol(v)).Size, 9)));
        }

        [Fact]
        public void RepStyleRotatesOnlyLayersWithTheFieldAndAddsNinetyOnlyForArithmetic()
        {
            IMap map = Host.NewMap();
            // Only "turned" has an ANGLE field; "plain" lets the test check that a layer without
            // it gets no rotation.
            FeatureLayerClass turned = Host.Layer("turned", Pt, "STYLE,ANGLE", new object[] { "A", 30.0 });
            FeatureLayerClass plain = Host.Layer("plain", Pt, "STYLE", new object[] { "A" });
            map.AddLayer(turned);
            map.AddLayer(plain);
            pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;

            ClickRepStyle(d =>
            {
                d.cmbFieldAngle.Text = "ANGLE";
                // Choosing geographic in the dialog overwrites the arithmetic setting made above,
                // and the assertions check both pubMap and the renderer.
                d.radioRotationGeo.Checked = true;
            });

            Assert.Equal(esriSymbolRotationType.esriRotateSymbolGeographic, pubMap.Type_Rotation);
            IRotationRenderer2 r = (IRotationRenderer2)Uv(turned);
            // Geographic rotation uses the field as it is, with no 90 added.
            Assert.Equal("[ANGLE]", ExpressionZ(Uv(turned)));
            Assert.Equal(esriSymbolRotationType.esriRotateSymbolGeographic, r.SymbolRotation3DRotationTypeZ);
            esriSymbolRotation3DFlags x, y, z;
            ((IRotationRenderer2)Uv(plain)).GetSymbolRotation3DFlags(out x, out y, out z);
            // A layer lacking the angle field gets no Z rotation flag and an empty expression
            // rather than a reference to a field it does not have.
            Assert.Equal(esriSymbolRotation3DFlags.esriSymbolRotation3DNone, z);
            Assert.Equal("", ExpressionZ(Uv(plain)));
        }

        [Fact]
        public void RepStyleSkipsInvisibleAndInvalidLayersReachesIntoGroupsAndDropsMissingFields()
        {
            IMap map = Host.NewMap();
            // The layer sits inside a group, so the button must reach nested layers; its null
            // STYLE row becomes an empty key.
            FeatureLayerClass inGroup = Host.Layer("inGroup", Pt, "STYLE", new object[] { "Tree" }, new object[] { null });
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            group.Add(inGroup);
            map.AddLayer(group);
            FeatureLayerClass hidden = Host.Layer("hidden", Pt, "STYLE", new object[] { "Tree" });
            hidden.Visible = false;
            map.AddLayer(hidden);
            // A feature layer with no feature class must be passed over without raising a message.
            map.AddLayer(new FeatureLayerClass() { Name = "broken" });
            // Kept so the test can prove the hidden layer's renderer object is left in place.
            IFeatureRenderer before = hidden.Renderer;

            Ui ui = ClickRepStyle(d =>
            {
                d.cmbColorPoint.Text = "COLOR";
                // An empty size field and a COLOR field that no layer has should both drop out of
                // the key, leaving STYLE alone.
                d.cmbSizePoint.Text = "";
            });

            Assert.Empty(ui.Messages);
            Assert.Equal(new[] { "STYLE" }, Fields(Uv(inGroup)));
            Assert.Equal(new[] { "Tree", "" }, Values(Uv(inGroup)));
            Assert.Same(before, hidden.Renderer);
        }

        [Fact]
        public void RepStyleReportsAFailedScanAndThatNothingMatched()
        {
            IMap map = Host.NewMap();
            // "GG" is not hex, so reading this colour fails during the scan.
            FeatureLayerClass badColour = Host.Layer("badColour", Pt, "STYLE,COLOR", new object[] { "A", "00GG0000" });
            // A polygon layer without the STYLE field, which must be left alone.
            FeatureLayerClass other = Host.Layer("other", Pg, "NAME", new object[] { "A" });
            map.AddLayer(badColour);
            map.AddLayer(other);
            IFeatureRenderer before = badColour.Renderer;

            Ui ui = ClickRepStyle(d => d.cmbColorPoint.Text = "COLOR");

            // One message reports the failed scan; the second is the nothing-found text, since
            // neither layer was styled.
            Assert.Equal(2, ui.Messages.Count);
            Assert.Equal(NothingFound, ui.Messages[1]);
            // The failing layer keeps its original renderer object rather than a half-built one.
            Assert.Same(before, badColour.Renderer);
            Assert.IsType<SimpleRendererClass>(other.Renderer);
        }

        [Theory]
        [InlineData(m2sColorModel.m2sColorRGB, "00336699", "153,102,51")]
        [InlineData(m2sColorModel.m2sColorCMYK, "0010203040", "C16,32,48,64")]
        [InlineData(m2sColorModel.m2sColorRGB, "0010203040", null)]
        [InlineData(m2sColorModel.m2sColorCMYK, "00336699", null)]
        public void ColourTextIsReadByModelAndLengthElseTheFallback(m2sColorModel model, string text, string expected)
        {
            // The model must agree with the text length, eight characters for RGB and ten for
            // CMYK; a mismatch ends in the fallback colour. Under CMYK "0010203040" gives hex 10,
            // 20, 30 and 40 after the "00", that is cyan 16, magenta 32, yellow 48 and black 64.
            pubMap.Type_ColorModel = model;
            // btnRepStyle.GetColor takes the model as an argument and falls back to grey
            // 128,128,128, while RepStyle.GetColor reads the model from pubMap as set above and
            // falls back to black.
            Assert.Equal(expected ?? "128,128,128", Colour(btnRepStyle.GetColor(model, text)));
            Assert.Equal(expected ?? "0,0,0", Colour(RepStyle.GetColor(text)));
        }

        [Fact]
        public void RepStyleLineGivesPolylineLayersMatchedGallerySymbols()
        {
            IMap map = Host.NewMap();
            Item("Road", new SimpleLineSymbolClass() { Width = 3 });
            // The first two R1 rows are identical, so they share one class, and the last two rows
            // each leave a colour or a width null.
            FeatureLayerClass roads = Host.Layer("roads", Ln, "LTYPE,LSIZE,LCOLOR",
                new object[] { "R1", 0.2, 255 }, new object[] { "R1", 0.2, 255 }, new object[] { "Path", 50.0, 65280 },
                new object[] { "R1", 0.0, null }, new object[] { "R1", null, 255 });
            map.AddLayer(roads);
            pubMap.Type_ColorModel = m2sColorModel.m2sColorRGB;
            btnRepStyleLine button = new btnRepStyleLine();
            // dicLineSymbol maps the field value "R1" to the gallery item "Road"; values not in
            // it, like "Path", get a plain symbol.
            Host.Field<Dictionary<string, string>>(button, "dicLineSymbol")["R1"] = "Road";

            Ui ui = Ui.Click(button, f =>
            {
                DlgRepStyleLine d = (DlgRepStyleLine)f;
                d.tbFieldStyle.Text = "LTYPE";
                d.cmbSize.Text = "LSIZE";
                d.cmbColor.Text = "LCOLOR";
                Host.Press(d, "buttonOK");
            });

            Assert.Empty(ui.Messages);
            IUniqueValueRenderer r = Uv(roads);
            Assert.Equal(new[] { "LTYPE", "LSIZE", "LCOLOR" }, Fields(r));
            // This button joins key parts with an underscore instead of a comma.
            Assert.Equal("_", r.FieldDelimiter);
            // Nulls become empty parts, as in "R1_0_" and "R1__255", and 50.0 is written as "50".
            Assert.Equal(new[] { "R1_0.2_255", "Path_50_65280", "R1_0_", "R1__255" }, Values(r));
            // Five features fall into four classes, the duplicated R1 row counting twice.
            Assert.Equal(5, Drawn(roads, Values(r).Select(r.get_Symbol).ToArray()));
            // a null width or colour keeps the gallery symbol's own
            Assert.Equal(3, ((ILineSymbol)r.get_Symbol("R1__255")).Width);
            Assert.Equal(Colour(new SimpleLineSymbolClass().Color), Colour(((ILineSymbol)r.get_Symbol("R1_0_")).Color));
            ILineSymbol road = (ILineSymbol)r.get_Symbol("R1_0.2_255");
            Assert.Contains("from 'Road'", road.ToString());
            // The test pins a width field of 0.2 to a symbol width of 1, and 50 to 100 below.
            Assert.Equal(1, road.Width);
            // Integer colours under RGB carry red in the low byte: 255 gives red and 65280
            // (0xFF00) gives green.
            Assert.Equal("255,0,0", Colour(road.Color));
            ILineSymbol path = (ILineSymbol)r.get_Symbol("Path_50_65280");
            Assert.DoesNotContain("from", path.ToString());
            Assert.Equal(100, path.Width);
            Assert.Equal("0,255,0", Colour(path.Color));
        }

        [Fact]
        public void RepStylePolyGivesPolygonLayersMatchedGallerySymbols()
        {
            IMap map = Host.NewMap();
            Item("Lake", new SimpleFillSymbolClass());
            // "W" is mapped to "Lake" below and "X" is not; the null and "abc" colours check rows
            // where no colour can be read.
            FeatureLayerClass polys = Host.Layer("polys", Pg, "FTYPE,FCOLOR", new object[] { "W", 255 }, new object[] { "X", 65280 },
                new object[] { "W", null }, new object[] { "X", "abc" });
            map.AddLayer(polys);
            pubMap.Type_ColorModel = m2sColorModel.m2sColorRGB;
            btnRepStylePoly button = new btnRepStylePoly();
            Host.Field<Dictionary<string, string>>(button, "dicFillSymbol")["W"] = "Lake";

            Ui ui = Ui.Click(button, f =>
            {
                DlgRepStylePoly d = (DlgRepStylePoly)f;
                d.tbFieldStyle.Text = "FTYPE";
                d.cmbColor.Text = "FCOLOR";
                Host.Press(d, "buttonOK");
            });

            Assert.Empty(ui.Messages);
            IUniqueValueRenderer r = Uv(polys);
            Assert.Equal(new[] { "FTYPE", "FCOLOR" }, Fields(r));
            // Keys keep the raw colour text, so "abc" still forms its own class.
            Assert.Equal(new[] { "W_255", "X_65280", "W_", "X_abc" }, Values(r));
            Assert.Equal(4, Drawn(polys, Values(r).Select(r.get_Symbol).ToArray()));
            // a null or non-numeric colour keeps the symbol's own
            Assert.Equal(Colour(new SimpleFillSymbolClass().Color), Colour(((IFillSymbol)r.get_Symbol("W_")).Color));
            // X has no gallery item, so this is the fallback fill's own colour, left unchanged
            // because "abc" is not a number.
            Assert.Equal("255,232,193", Colour(((IFillSymbol)r.get_Symbol("X_abc")).Color));
            IFillSymbol lake = (IFillSymbol)r.get_Symbol("W_255");
            Assert.Contains("from 'Lake'", lake.ToString());
            Assert.Equal("255,0,0", Colour(lake.Color));
            Assert.Equal("0,255,0", Colour(((IFillSymbol)r.get_Symbol("X_65280")).Color));
        }

        [Fact]
        public void RepStylePointRefusesAnEmptyStyleFieldAndRendersInCmykWithTheRotationComboOff()
        {
            IMap map = Host.NewMap();
            Item("Tree", new SimpleMarkerSymbolClass() { Style = esriSimpleMarkerStyle.esriSMSCircle });
            // The second row leaves size and colour null, and 0x10203040 is an integer colour to
            // be read under CMYK.
            FeatureLayerClass pts = Host.Layer("pts", Pt, "STYLE,SIZE,COLOR", new object[] { "T", 3.0, 0x10203040 }, new object[] { "T", null, null });
            map.AddLayer(pts);
            pubMap.Type_ColorModel = m2sColorModel.m2sColorRGB;
            btnRepStylePoint button = new btnRepStylePoint();
            Host.Field<Dictionary<string, string>>(button, "dicMarkSymbol")["T"] = "Tree";
            // It starts true so that the assertion proves the callback actually saw the combo
            // disabled.
            bool angleEnabled = true;

            Ui ui = Ui.Click(button, f =>
            {
                DlgRepStylePoint d = (DlgRepStylePoint)f;
                d.tbFieldStyle.Text = "";
                // posted: the message box it raises must open outside the answering timer's tick
                Host.Press(d, "buttonOK");
            }, f =>
            {
                // The second callback gets the dialog shown again after the empty-field refusal.
                DlgRepStylePoint d = (DlgRepStylePoint)f;
                // This dialog is expected to open with its angle combo disabled.
                angleEnabled = d.cmbFieldAngle.Enabled;
                d.tbFieldStyle.Text = "STYLE";
                d.cmbSize.Text = "SIZE";
                d.cmbColor.Text = "COLOR";
                // Checking CMYK in the dialog also writes the model back to pubMap, replacing the
                // RGB set above.
                Host.Field<RadioButton>(d, "radioColorCMYK").Checked = true;
                Host.Press(d, "buttonOK");
            });

            // The only message is the refusal of the empty style field; the second OK produces
            // none.
            Assert.Equal(new[] { "图例名称字段不能为空！" }, ui.Messages);
            Assert.False(angleEnabled);
            Assert.Equal(m2sColorModel.m2sColorCMYK, pubMap.Type_ColorModel);
            IUniqueValueRenderer r = Uv(pts);
            Assert.Equal(new[] { "STYLE", "SIZE", "COLOR" }, Fields(r));
            // Concatenating the int writes it in decimal, which is how the key records the integer
            // colour.
            IMarkerSymbol tree = (IMarkerSymbol)r.get_Symbol("T_3_" + 0x10203040);
            Assert.Equal(new[] { "T_3_" + 0x10203040, "T__" }, Values(r));
            Assert.Equal(2, Drawn(pts, Values(r).Select(r.get_Symbol).ToArray()));
            // a null size or colour keeps the gallery symbol's own
            IMarkerSymbol bare = (IMarkerSymbol)r.get_Symbol("T__");
            Assert.Equal(new SimpleMarkerSymbolClass().Size, bare.Size);
            Assert.Equal(Colour(new SimpleMarkerSymbolClass().Color), Colour(bare.Color));
            Assert.Contains("from 'Tree'", tree.ToString());
            // A size of 3 scaled by 72/25.4 gives 8.50393701.
            Assert.Equal(8.50393701, tree.Size, 6);
            // Under CMYK the integer's bytes from high to low, 0x10, 0x20, 0x30 and 0x40, become
            // cyan 16, magenta 32, yellow 48 and black 64.
            Assert.Equal("C16,32,48,64", Colour(tree.Color));
        }

        [Theory]
        [InlineData(typeof(btnRepStyleLine), Ln)]
        [InlineData(typeof(btnRepStylePoly), Pg)]
        [InlineData(typeof(btnRepStylePoint), Pt)]
        public void StyleButtonsTouchOnlyTheirShapeAndSayWhenNoLayerHasTheField(Type button, esriGeometryType shape)
        {
            IMap map = Host.NewMap();
            List<FeatureLayerClass> layers = new List<FeatureLayerClass>();
            foreach (esriGeometryType s in new[] { Pt, Ln, Pg })
            {
                // The layer of the button's own shape is the only one without STYLE, so styling
                // any other layer would show the button is not filtering by shape.
                layers.Add(Host.Layer(s.ToString(), s, s == shape ? "OTHER" : "STYLE", new object[] { "A" }));
                map.AddLayer(layers.Last());
            }

            // Buttons are created by reflection because the theory passes types, and the controls
            // are reached by field name because the three dialog classes differ.
            Ui ui = Ui.Click((ESRI.ArcGIS.Desktop.AddIns.Button)Activator.CreateInstance(button), f =>
            {
                Host.Field<TextBox>(f, "tbFieldStyle").Text = "STYLE";
                Host.Press(f, "buttonOK");
            });

            Assert.Equal(new[] { "所有可见图层中均未发现指定的图例名称字段[STYLE]！" }, ui.Messages);
            // Every layer keeps the simple renderer it was created with.
            Assert.All(layers, l => Assert.IsType<SimpleRendererClass>(l.Renderer));
        }

        [Fact]
        public void RepStyleMatchRefusesWithoutTheDongleAndKeepsRenderers()
        {
            IMap map = Host.NewMap();
            Item("Tree", new SimpleMarkerSymbolClass());
            FeatureLayerClass pts = Host.Layer("pts", Pt, "KIND", new object[] { "Tree" });
            ISymbol old = new SimpleMarkerSymbolClass();
            // The layer starts with a unique-value renderer whose "Tree" symbol is held in old, so
            // a refusal can be seen to leave it untouched.
            pts.Renderer = (IFeatureRenderer)UvOn("KIND", "Tree", old);
            map.AddLayer(pts);
            btnRepStyleMatch button = new btnRepStyleMatch();

            Ui ui = Ui.Click(button, f =>
            {
                DlgMatchSymbol d = (DlgMatchSymbol)f;
                // Whatever the dialog says, bSaveOldParam is checked below to stay false after the
                // refusal.
                d.checkParam.Checked = false;
                Host.Press(d, "buttonOK");
            });

            // The refusal named in the test title is the only message, and neither the renderer
            // nor the flag changes.
            Assert.Equal(new[] { "需要正式版授权，才能运行符号匹配功能！" }, ui.Messages);
            Assert.Same(old, ((IUniqueValueRenderer)pts.Renderer).get_Symbol("Tree"));
            Assert.False(Host.Field<bool>(button, "bSaveOldParam"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RepStyleMatchReplacesSymbolsByCodeKeepingColourAndSizeWhenAsked(bool keep)
        {
            IMap map = Host.NewMap();
            // Gallery symbols are blue with their own sizes while the layers' current symbols are
            // red with sizes 5 and 2, so keeping and replacing differ in both.
            Item("Tree", new SimpleMarkerSymbolClass() { Style = esriSimpleMarkerStyle.esriSMSCircle, Size = 12, Color = Rgb(0, 0, 255) });
            Item("Road", new SimpleLineSymbolClass() { Width = 3, Color = Rgb(0, 0, 255) });
            Item("Lake", new SimpleFillSymbolClass() { Color = Rgb(0, 0, 255) });
            ISymbol unmatched = Marker(5);
            // The first four characters of "0A1Fxx", read as hex 0x0A1F, give 2591, the key mapped
            // to Tree below.
            FeatureLayerClass pts = Layer(map, Pt, UvOn("M2S_CODE", "0A1Fxx", Marker(5)));
            ((IUniqueValueRenderer)pts.Renderer).AddValue("0001", "", unmatched);
            // For lines the same "0A1F" is split into the bytes 0x0A and 0x1F and written "10_31"
            // to match the line dictionary.
            FeatureLayerClass lines = Layer(map, Ln, UvOn("M2S_AVL", "0A1F", new SimpleLineSymbolClass() { Width = 2, Color = Rgb(255, 0, 0) }));
            // Polygons are matched by the style name before the comma, "Lake", straight against
            // the gallery.
            FeatureLayerClass polys = Layer(map, Pg, UvOn("KIND", "Lake,00FF0000", new SimpleFillSymbolClass() { Color = Rgb(255, 0, 0) }));
            btnRepStyleMatch button = new btnRepStyleMatch();
            Host.Field<Dictionary<string, string>>(button, "mdicMarkSymbol")["2591"] = "Tree";
            Host.Field<Dictionary<string, string>>(button, "mdicLineSymbol")["10_31"] = "Road";
            // The flag is set by reflection because the dialog that would set it is skipped here.
            typeof(btnRepStyleMatch).GetField("bSaveOldParam", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(button, keep);

            // Calling RenderAllLayersStyle directly skips the button click and its licence check.
            Ui ui = Ui.Run(() => Host.Call(button, "RenderAllLayersStyle", map));

            Assert.Empty(ui.Messages);
            // Keeping takes the colour, and the size or width, from the old red symbol; otherwise
            // the gallery's blue stays.
            string kept = keep ? "255,0,0" : "0,0,255";
            IMarkerSymbol tree = (IMarkerSymbol)Uv(pts).get_Symbol("0A1Fxx");
            Assert.Contains("from 'Tree'", tree.ToString());
            Assert.Equal(keep ? 5 : 12, tree.Size);
            Assert.Equal(kept, Colour(tree.Color));
            Assert.Same(unmatched, Uv(pts).get_Symbol("0001"));
            ILineSymbol road = (ILineSymbol)Uv(lines).get_Symbol("0A1F");
            Assert.Contains("from 'Road'", road.ToString());
            // Width 2 comes from the old line symbol and 3 from the gallery.
            Assert.Equal(keep ? 2 : 3, road.Width);
            Assert.Equal(kept, Colour(road.Color));
            IFillSymbol lake = (IFillSymbol)Uv(polys).get_Symbol("Lake,00FF0000");
            Assert.Contains("from 'Lake'", lake.ToString());
            Assert.Equal(kept, Colour(lake.Color));
        }

        [Fact]
        public void RepStyleMatchReportsABadCodeAndThatNothingWasMatchable()
        {
            IMap map = Host.NewMap();
            // The code "1" is expected to draw a message of its own, the first of the two counted
            // below.
            FeatureLayerClass pts = Layer(map, Pt, UvOn("M2S_CODE", "1", Marker(5)));
            // Hidden and carrying a simple renderer, this layer offers nothing to match.
            FeatureLayerClass hidden = Layer(map, Pg, new SimpleRendererClass());
            hidden.Visible = false;

            Ui ui = Ui.Run(() => Host.Call(new btnRepStyleMatch(), "RenderAllLayersStyle", map));

            Assert.Equal(2, ui.Messages.Count);
            // The second message is the text for no matchable field in any visible layer.
            Assert.Equal("所有可见图层中均未发现可匹配图例字段！", ui.Messages[1]);
        }

        /// <summary>
        /// Opens the btnRepStyle dialog with STYLE as the point style field, lets the caller set
        /// the rest, then presses OK.
        /// </summary>
        static Ui ClickRepStyle(Action<DlgRepStyle> set)
        {
            return Ui.Click(new btnRepStyle(), f =>
            {
                DlgRepStyle d = (DlgRepStyle)f;
                d.tbFieldStylePoint.Text = "STYLE";
                set(d);
                Host.Press(d, "buttonOK");
            });
        }

        static void Item(string name, object symbol)
        {
            // Registers the symbol under the name that style values and button dictionaries point
            // to.
            new StyleGalleryClass().AddItem(new ServerStyleGalleryItemClass() { Name = name, Category = "Default", Item = symbol });
        }

        static FeatureLayerClass Layer(IMap map, esriGeometryType shape, object renderer)
        {
            // Each layer gets field "A" with one row, while the renderer passed in supplies the
            // fields the match button reads.
            FeatureLayerClass layer = Host.Layer(shape.ToString(), shape, "A", new object[] { "a" });
            layer.Renderer = (IFeatureRenderer)renderer;
            map.AddLayer(layer);
            return layer;
        }

        static IUniqueValueRenderer UvOn(string field, string value, ISymbol symbol)
        {
            // One field and one value, the smallest renderer the match button can rewrite.
            IUniqueValueRenderer r = new UniqueValueRendererClass() { FieldCount = 1 };
            r.set_Field(0, field);
            r.AddValue(value, "", symbol);
            return r;
        }

        static ISymbol Marker(double size)
        {
            return new SimpleMarkerSymbolClass() { Size = size, Color = Rgb(255, 0, 0) };
        }

        static IRgbColor Rgb(int red, int green, int blue)
        {
            return new RgbColorClass() { Red = red, Green = green, Blue = blue };
        }

        /// <summary>How many of the layer's features its renderer draws with one of these symbols.</summary>
        static int Drawn(FeatureLayerClass layer, params ISymbol[] symbols)
        {
            IFeatureCursor cursor = layer.FeatureClass.Search(null, true);
            int count = 0;
            for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature())
            {
                // Contains compares references, so a feature counts only when the renderer returns
                // one of these very objects.
                count += symbols.Contains(layer.Renderer.get_SymbolByFeature(f)) ? 1 : 0;
            }
            return count;
        }

        static IUniqueValueRenderer Uv(FeatureLayerClass layer)
        {
            return (IUniqueValueRenderer)layer.Renderer;
        }

        static string[] Fields(IUniqueValueRenderer r)
        {
            // Fields and Values list entries in index order, which is the order they were added.
            return Enumerable.Range(0, r.FieldCount).Select(r.get_Field).ToArray();
        }

        static string[] Values(IUniqueValueRenderer r)
        {
            return Enumerable.Range(0, r.ValueCount).Select(r.get_Value).ToArray();
        }

        static string ExpressionZ(IUniqueValueRenderer r)
        {
            string x, y, z;
            ((IRotationRenderer2)r).GetSymbolRotation3DExpressions(out x, out y, out z);
            // Only the Z expression is set by the buttons, so X and Y are ignored.
            return z;
        }

        static string Colour(IColor c)
        {
            // CMYK colours are tagged with "C" so tests can tell the two models apart; any other
            // colour type fails the cast to IRgbColor.
            ICmykColor cmyk = c as ICmykColor;
            if (cmyk != null)
            {
                return "C" + cmyk.Cyan + "," + cmyk.Magenta + "," + cmyk.Yellow + "," + cmyk.Black;
            }
            IRgbColor rgb = (IRgbColor)c;
            return rgb.Red + "," + rgb.Green + "," + rgb.Blue;
        }
    }
}
