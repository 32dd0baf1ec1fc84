/*
 * Covers the button that applies legends from AVL files: for each visible feature layer it looks
 * in a chosen folder for a file named after the layer and turns that file's legend into the
 * layer's renderer. Each test writes AVL text into its own temporary folder, builds a map, clicks
 * btnRepAvl and answers DlgRepAvl through Ok, which fills in the folder and angle field and
 * presses OK. Assertions then read back the renderer type, field, values, labels, symbol sizes and
 * colours, the rotation settings and the messages raised. The constructor sets
 * pubMap.Type_Rotation to arithmetic, so tests that check it start from a known value.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using Xunit;

namespace GalvaLin.Tests
{
    public class RepAvlTests : IDisposable
    {
        /// <summary>
        /// Expected when no visible layer matched a file; also used to check that this message is
        /// absent.
        /// </summary>
        const string NoMatch = "所有可见图层均未发现匹配AVL图例文件！";

        // Two classes on KIND with red and blue markers, after an ODB header and before a second legend.
        const string Schools = "/3.2\n(ODB.1\n\tFirstRootClassName:\t\"Legend\"\n\tRoots:\t2\n)\n"
            + "(Legend.2\n\tFieldNames:\t3\n\tClassList:\t4\n\tSymbolList:\t7\n)\n(AVStr.3\n\tS:\t\"KIND\"\n)\n"
            + "(List.4\n\tChild:\t5\n\tChild:\t6\n)\n(LClass.5\n\tLabel:\t\"School\"\n\tMinStr:\t\"S\"\n)\n"
            + "(LClass.6\n\tLabel:\t\"Hospital\"\n\tMinStr:\t\"H\"\n)\n(SymList.7\n\tChild:\t8\n\tChild:\t9\n)\n"
            + "(BMkSym.8\n\tColor:\t10\n\tSize:\t12.0\n)\n(BMkSym.9\n\tColor:\t11\n\tSize:\t6.0\n)\n"
            + "(TClr.10\n\tRed:\t0xFFFF\n)\n(TClr.11\n\tBlue:\t0xFFFF\n)\n"
            + "(Legend.12\n\tSymbolList:\t13\n)\n(SymList.13\n\tChild:\t14\n)\n(BLnSym.14\n\tWidth:\t3.0\n)\n";

        // A single green fill.
        const string Simple = "(Legend.1\n\tSymbolList:\t2\n)\n(SymList.2\n\tChild:\t3\n)\n(BShSym.3\n\tColor:\t4\n)\n(TClr.4\n\tGreen:\t0xFFFF\n)\n";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, which
        /// Dispose removes.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "galvalin-avl-" + Guid.NewGuid().ToString("N"));

        public RepAvlTests()
        {
            Directory.CreateDirectory(dir);
            // Arithmetic is the baseline; a test that expects geographic either sets it itself or
            // picks the dialog's geographic radio button.
            pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolArithmetic;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        void Avl(string layer, string text)
        {
            // The file name is the layer name plus .AVL; that name is all that ties a legend to a
            // layer.
            File.WriteAllText(Path.Combine(dir, layer + ".AVL"), text);
        }

        static Action<Form> Ok(string folder, string angleField)
        {
            return form =>
            {
                DlgRepAvl dlg = (DlgRepAvl)form;
                // The text boxes are reached directly and the OK button through its non-public
                // field.
                dlg.tbPathAvl.Text = folder;
                dlg.cmbFieldAngle.Text = angleField;
                Host.Press(form, "buttonOK");
            };
        }

        [Fact]
        public void RepAvlGivesEachVisibleLayerTheFirstLegendOfItsFile()
        {
            IMap map = Host.NewMap();
            // Geographic here, unlike the constructor's arithmetic; the renderer's RotationType is
            // expected to follow this value.
            pubMap.Type_Rotation = esriSymbolRotationType.esriRotateSymbolGeographic;
            FeatureLayerClass schools = Host.Layer("Schools", esriGeometryType.esriGeometryPoint, "KIND,M2S_ANGLE", new object[] { "S", 30 });
            FeatureLayerClass parks = Host.Layer("Parks", esriGeometryType.esriGeometryPolygon, "A", new object[] { 1 });
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            group.Add(parks);
            map.AddLayer(schools);
            // Parks sits inside a group, so its expected fill shows that group members are reached
            // too.
            map.AddLayer(group);
            Avl("Schools", Schools);
            Avl("Parks", Simple);

            Ui ui = Ui.Click(new btnRepAvl(), Ok(dir, "M2S_ANGLE"));

            Assert.Empty(ui.Messages);
            // The second legend in the Schools text, a line symbol, is ignored; only the first
            // legend is applied.
            UniqueValueRendererClass uv = Assert.IsType<UniqueValueRendererClass>(schools.Renderer);
            Assert.Equal("KIND", uv.get_Field(0));
            // Both classes appear in legend order, S then H, though only an S row exists: the
            // classes come from the file, not from the data.
            Assert.Equal(new[] { "S", "H" }, Enumerable.Range(0, uv.ValueCount).Select(uv.get_Value));
            Assert.Equal(new[] { "School", "Hospital" }, new[] { uv.get_Label("S"), uv.get_Label("H") });
            SimpleMarkerSymbolClass red = Assert.IsType<SimpleMarkerSymbolClass>(uv.get_Symbol("S"));
            SimpleMarkerSymbolClass blue = Assert.IsType<SimpleMarkerSymbolClass>(uv.get_Symbol("H"));
            Assert.Equal(new[] { 12.0, 6.0 }, new[] { red.Size, blue.Size });
            // RGB keeps red in the low byte: Red 0xFFFF gives 255, Blue gives 255 << 16, and the
            // green fill below gives 255 << 8.
            Assert.Equal(255, red.Color.RGB);
            Assert.Equal(255 << 16, blue.Color.RGB);
            // Schools is a point layer that has M2S_ANGLE, so its renderer rotates by that field.
            Assert.Equal("M2S_ANGLE", uv.RotationField);
            Assert.Equal(esriSymbolRotationType.esriRotateSymbolGeographic, uv.RotationType);
            SimpleRendererClass fill = Assert.IsType<SimpleRendererClass>(parks.Renderer);
            Assert.Equal(255 << 8, Assert.IsType<SimpleFillSymbolClass>(fill.Symbol).Color.RGB);
        }

        [Theory]
        [InlineData("[空]", false)]
        [InlineData("M2S_ANGLE", true)]
        public void OnlyPointLayersWithTheFieldAreRotated(string field, bool rotated)
        {
            IMap map = Host.NewMap();
            // Only the point layer has both the field and point geometry; Q lacks the field and L
            // is a line, so neither of them should rotate.
            FeatureLayerClass point = Host.Layer("P", esriGeometryType.esriGeometryPoint, "M2S_ANGLE", new object[] { 30 });
            FeatureLayerClass noField = Host.Layer("Q", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            FeatureLayerClass line = Host.Layer("L", esriGeometryType.esriGeometryPolyline, "M2S_ANGLE", new object[] { 30 });
            foreach (FeatureLayerClass layer in new[] { point, noField, line })
            {
                map.AddLayer(layer);
                Avl(layer.Name, Simple);
            }

            Ui ui = Ui.Click(new btnRepAvl(), form =>
            {
                // The radio button is set, not pubMap; the last assertion expects
                // pubMap.Type_Rotation to be geographic after OK.
                Host.Field<RadioButton>(form, "radioRotationGeo").Checked = true;
                Ok(dir, field)(form);
            });

            Assert.Empty(ui.Messages);
            Assert.Equal(rotated ? "M2S_ANGLE" : null, ((IRotationRenderer)point.Renderer).RotationField);
            Assert.Null(((IRotationRenderer)noField.Renderer).RotationField);
            Assert.Null(((IRotationRenderer)line.Renderer).RotationField);
            // The line layer, given the Simple legend whose only symbol is a fill, is expected to
            // end up with that fill symbol.
            Assert.IsType<SimpleFillSymbolClass>(((ISimpleRenderer)line.Renderer).Symbol);
            Assert.Equal(esriSymbolRotationType.esriRotateSymbolGeographic, pubMap.Type_Rotation);
        }

        [Fact]
        public void InvisibleInvalidAndUnmatchedLayersAreSkippedWithAMessage()
        {
            IMap map = Host.NewMap();
            FeatureLayerClass hidden = Host.Layer("Hidden", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            // Hidden has a file but is invisible, Broken has no feature class, and Other is valid
            // but has no file; all three should keep their renderers, and the no-match message
            // follows.
            hidden.Visible = false;
            FeatureLayerClass other = Host.Layer("Other", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            map.AddLayer(hidden);
            map.AddLayer(new FeatureLayerClass() { Name = "Broken" });
            map.AddLayer(other);
            // Renderer references are kept so that Assert.Same can show nothing was replaced.
            IFeatureRenderer hiddenBefore = hidden.Renderer, otherBefore = other.Renderer;
            Avl("Hidden", Simple);
            Avl("Broken", Simple);

            Ui ui = Ui.Click(new btnRepAvl(), Ok(dir, "[空]"));

            Assert.Equal(new[] { NoMatch }, ui.Messages);
            Assert.Same(hiddenBefore, hidden.Renderer);
            Assert.Same(otherBefore, other.Renderer);
        }

        [Fact]
        public void AFileWithoutALegendOrBrokenLeavesItsLayerAndTheOthersGoOn()
        {
            IMap map = Host.NewMap();
            FeatureLayerClass none = Host.Layer("None", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            FeatureLayerClass broken = Host.Layer("Broken", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            FeatureLayerClass good = Host.Layer("Good", esriGeometryType.esriGeometryPolygon, "A", new object[] { 1 });
            FeatureLayerClass corrupt = Host.Layer("Corrupt", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            map.AddLayer(none);
            map.AddLayer(broken);
            map.AddLayer(corrupt);
            map.AddLayer(good);
            IFeatureRenderer noneBefore = none.Renderer, brokenBefore = broken.Renderer, corruptBefore = corrupt.Renderer;
            // None has no Legend object, and Broken's symbol list points to an object that is not
            // in the file.
            Avl("None", "(ODB.1\n\tRoots:\t2\n)\n");
            Avl("Broken", "(Legend.1\n\tSymbolList:\t2\n)\n(SymList.2\n\tChild:\t9\n)\n");
            // a file that cannot be read at all
            Avl("Corrupt", "(Legend.x\n");
            Avl("Good", Simple);

            Ui ui = Ui.Click(new btnRepAvl(), Ok(dir, "[空]"));

            // Two messages are expected across the three faulty files, and not the no-match
            // message, since Good, added last, is still rendered.
            Assert.Equal(2, ui.Messages.Count);
            Assert.DoesNotContain(NoMatch, ui.Messages);
            Assert.Same(noneBefore, none.Renderer);
            Assert.Same(brokenBefore, broken.Renderer);
            Assert.Same(corruptBefore, corrupt.Renderer);
            Assert.IsType<SimpleFillSymbolClass>(((ISimpleRenderer)good.Renderer).Symbol);
        }

        [Fact]
        public void OkIsRefusedForAMissingFolder()
        {
            IMap map = Host.NewMap();
            FeatureLayerClass layer = Host.Layer("P", esriGeometryType.esriGeometryPoint, "A", new object[] { 1 });
            map.AddLayer(layer);
            IFeatureRenderer before = layer.Renderer;

            Ui ui = Ui.Click(new btnRepAvl(), form =>
            {
                // Geographic is chosen but the folder does not exist; the final assertion expects
                // pubMap.Type_Rotation to stay arithmetic, so a refused OK stores nothing.
                Host.Field<RadioButton>(form, "radioRotationGeo").Checked = true;
                ((DlgRepAvl)form).tbPathAvl.Text = Path.Combine(dir, "missing");
                // posted: the message box it raises must open outside the answering timer's tick
                Host.Press(form, "buttonOK");
            }, form => Host.Press(form, "buttonCancel"));

            Assert.Equal(new[] { "指定Avl符号路径不存在！" }, ui.Messages);
            // After the message box closes, Ui hands the same dialog to the second answer, which
            // cancels; Distinct folds the two entries into one, showing the dialog stayed open
            // after the refused OK.
            Assert.Single(ui.Dialogs.Distinct());
            Assert.Same(before, layer.Renderer);
            Assert.Equal(esriSymbolRotationType.esriRotateSymbolArithmetic, pubMap.Type_Rotation);
        }
    }
}
