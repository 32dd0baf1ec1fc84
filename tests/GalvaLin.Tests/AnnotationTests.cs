using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Maplex;
using Xunit;

namespace GalvaLin.Tests
{
    public class AnnotationTests
    {
        const string Standard = "Standard Label Engine";
        const string Maplex = "Maplex Label Engine";
        const esriGeometryType Point = esriGeometryType.esriGeometryPoint;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor resets pubMap's static
        /// settings before every test; one test changes the rotation type, and the annotation
        /// dialog stores the user's rotation choice there too.
        /// </summary>
        public AnnotationTests()
        {
            pubMap.Symbol_pDefAnno = null;
            pubMap.Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelGeographic;
            pubMap.Field_LabelOfAnno = "M2S_LABEL";
            pubMap.Field_AlignOfAnno = "[空]";
            pubMap.Field_AngleOfAnno = "[空]";
        }

        [Fact]
        public void AnnotationLabelsEveryLayerWithTheFieldAndHidesItsSymbols()
        {
            // roads is a polyline layer, wells sits inside a group with NAME as its second field,
            // and other lacks NAME, so the run must descend into groups, find the field by name
            // rather than by position, and leave other alone.
            IMap map = Host.NewMap();
            FeatureLayerClass roads = Host.Layer("roads", esriGeometryType.esriGeometryPolyline, "NAME", new object[] { "a" });
            FeatureLayerClass wells = Host.Layer("wells", Point, "CODE,NAME", new object[] { 1, "b" });
            FeatureLayerClass other = Host.Layer("other", Point, "CODE", new object[] { 1 });
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            group.Add(wells);
            map.AddLayer(roads);
            map.AddLayer(group);
            map.AddLayer(other);

            Ui ui = Ui.Click(new btnAnnotation(),
                form =>
                {
                    DlgAnno dlg = (DlgAnno)form;
                    dlg.cmbAnnField.Text = "NAME";
                    dlg.cmbScale.Text = "1:5000";
                    Host.Field<RadioButton>(dlg, "radioRotationArith").Checked = true;
                    // BeginInvoke queues the press on the dialog's message loop, so it runs after
                    // this callback returns rather than inside it; the font dialog it opens is
                    // answered by the next lambda.
                    dlg.BeginInvoke((MethodInvoker)(() => Host.Press(dlg, "btnSymbol")));
                },
                fontForm =>
                {
                    // The font dialog's private controls are looked up by their names as strings,
                    // so renaming them breaks this test; picking 12 gives the size the checks
                    // below expect on every label symbol.
                    FontDialog font = Host.Field<FontDialog>(fontForm, "owner");
                    Host.Field<ListBox>(font, "fontsizeListBox").SelectedItem = "12";
                    Host.Field<System.Windows.Forms.Button>(font, "okButton").PerformClick();
                },
                form => Host.Press(form, "buttonOK"));

            // Expected result: reference scale 5000 from "1:5000", the standard engine, the
            // arithmetic rotation kept in pubMap, one class per labelled layer with expression
            // [NAME] and no where clause, and each labelled layer's features drawn with a single
            // 1-point character marker whose colour is null, under the single-symbol property
            // page.
            Assert.Empty(ui.Messages);
            Assert.Equal(5000, map.ReferenceScale);
            Assert.Equal(Standard, map.AnnotationEngine.Name);
            Assert.Equal(esriLabelRotationType.esriRotateLabelArithmetic, pubMap.Type_RotationOfAnno);
            foreach (FeatureLayerClass layer in new[] { roads, wells })
            {
                ILabelEngineLayerProperties label = (ILabelEngineLayerProperties)Classes(layer).Single();
                Assert.Equal("[NAME]", label.Expression);
                Assert.Equal("", ((IAnnotateLayerProperties)label).WhereClause);
                Assert.Equal(12, label.Symbol.Size);
                Assert.True(layer.DisplayAnnotation);
                ICharacterMarkerSymbol marker = (ICharacterMarkerSymbol)((ISimpleRenderer)layer.Renderer).Symbol;
                Assert.Equal(new object[] { 32, 1.0, true, "ESRI Default Marker" },
                    new object[] { marker.CharacterIndex, marker.Size, marker.Color.NullColor, marker.Font.Name });
                Assert.Equal(new SingleSymbolPropertyPageClass().ClassID.Value, layer.RendererPropertyPageClassID.Value);
            }
            // other has no NAME field, so it gets neither classes nor label display.
            Assert.False(other.DisplayAnnotation);
            Assert.Empty(Classes(other));
        }

        [Fact]
        public void AnnoCloseTurnsLabelDisplayOffAndKeepsTheClasses()
        {
            IMap map = Host.NewMap();
            FeatureLayerClass shown = Host.Layer("shown", Point, "NAME", new object[] { "a" });
            FeatureLayerClass hidden = Host.Layer("hidden", Point, "NAME", new object[] { "b" });
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            group.Add(shown);
            map.AddLayer(group);
            map.AddLayer(hidden);
            // Both layers are labelled first. Hiding one afterwards shows that annotation-off
            // skips invisible layers: hidden keeps its label display on, while the visible nested
            // layer is switched off but keeps its class.
            LabelAll(map, Standard, "", "");
            hidden.Visible = false;

            Ui.Click(new btnAnnoClose());

            Assert.False(shown.DisplayAnnotation);
            Assert.Single(Classes(shown));
            Assert.True(hidden.DisplayAnnotation);
        }

        [Fact]
        public void InvisibleAndInvalidLayersAreSkippedAndTheUserIsToldNoLayerHasTheField()
        {
            IMap map = Host.NewMap();
            FeatureLayerClass hidden = Host.Layer("hidden", Point, "NAME", new object[] { "a" });
            hidden.Visible = false;
            IFeatureRenderer renderer = hidden.Renderer;
            map.AddLayer(hidden);
            // A layer with no feature class is skipped, and other lacks the field, so no layer can
            // be labelled and the single message names the missing field.
            map.AddLayer(new FeatureLayerClass() { Name = "broken" });
            map.AddLayer(Host.Layer("other", Point, "CODE", new object[] { 1 }));

            Ui ui = Ui.Click(new btnAnnotation(), form =>
            {
                ((DlgAnno)form).cmbAnnField.Text = "NAME";
                Host.Press(form, "buttonOK");
            });

            Assert.Equal(new[] { "所有可标注图层中均未发现待标注字段[NAME]！" }, ui.Messages);
            Assert.Empty(Classes(hidden));
            Assert.False(hidden.DisplayAnnotation);
            // The invisible layer is left untouched: no classes, label display off, and the very
            // same renderer object.
            Assert.Same(renderer, hidden.Renderer);
        }

        /// <summary>The closed licence check: align and rotation fields and the engine are locked to what is stored.</summary>
        [Fact]
        public void WithoutTheDongleAlignAndRotationAreOffAndTheEngineIsStandard()
        {
            // The map starts on Maplex and the layer carries M2S_ALIGN and M2S_ANGLE values, yet
            // the run must end on the standard engine with one unrotated class.
            IMap map = Host.NewMap();
            map.AnnotationEngine = new MaplexAnnotateMapClass();
            FeatureLayerClass layer = Host.Layer("wells", Point, "NAME,M2S_ALIGN,M2S_ANGLE", new object[] { "a", 1, 30.0 });
            map.AddLayer(layer);
            object[] seen = null;

            Ui.Click(new btnAnnotation(), form =>
            {
                DlgAnno dlg = (DlgAnno)form;
                // These values are captured while the dialog is open, before OK is pressed.
                seen = new object[] { dlg.cmbFieldVert.Enabled, dlg.cmbFieldRotate.Enabled, dlg.cmbEngine.Enabled, dlg.cmbEngine.Text };
                dlg.cmbAnnField.Text = "NAME";
                Host.Press(form, "buttonOK");
            });

            Assert.Equal(new object[] { false, false, false, Standard }, seen);
            Assert.Equal(Standard, map.AnnotationEngine.Name);
            IAnnotateLayerProperties only = Classes(layer).Single();
            Assert.IsType<LabelEngineLayerPropertiesClass>(only);
            Assert.Equal("", Rotation(only));
        }

        /// <summary>
        /// Cases: "1:5000" gives 5000. "无", which has no colon, gives 1. With null the dialog's own
        /// text is kept, and a map already at 25000 stays at 25000.
        /// </summary>
        [Theory]
        [InlineData(0, "1:5000", 5000)]
        [InlineData(0, "无", 1)]
        [InlineData(25000, null, 25000)]
        public void ReferenceScaleIsTheNumberAfterTheColon(double before, string typed, double expected)
        {
            IMap map = Host.NewMap();
            map.ReferenceScale = before;
            map.AddLayer(Host.Layer("wells", Point, "NAME", new object[] { "a" }));

            Ui.Click(new btnAnnotation(), form =>
            {
                DlgAnno dlg = (DlgAnno)form;
                dlg.cmbAnnField.Text = "NAME";
                dlg.cmbScale.Text = typed ?? dlg.cmbScale.Text;
                Host.Press(form, "buttonOK");
            });

            Assert.Equal(expected, map.ReferenceScale);
        }

        [Theory]
        [InlineData(false, Maplex)]
        [InlineData(true, Standard)]
        [InlineData(true, Maplex)]
        [InlineData(false, Standard)]
        public void EngineSwitchesOnlyWhenTheChoiceDiffers(bool maplexBefore, string chosen)
        {
            IMap map = Host.NewMap();
            IAnnotateMap before = maplexBefore ? (IAnnotateMap)new MaplexAnnotateMapClass() : new AnnotateMapClass();
            map.AnnotationEngine = before;

            Host.Call(new btnAnnotation(), "ChangeMaplexEngine", map, chosen);

            Assert.Equal(chosen, map.AnnotationEngine.Name);
            // The engine object must be kept exactly when the map already runs the chosen engine.
            // Maplex before with Maplex chosen expects the same reference; Maplex before with
            // Standard chosen expects a new one.
            Assert.Equal(maplexBefore == (chosen == Maplex), ReferenceEquals(before, map.AnnotationEngine));
        }

        [Theory]
        [InlineData(Standard, "esriAroundPoint,esriSpecifiedAngles,esriAroundPoint,esriSpecifiedAngles", "False,False,False,False")]
        [InlineData(Maplex, "esriMaplexOffsetFromPoint,esriMaplexOffsetCurved,esriMaplexOffsetCurved,esriMaplexOffsetCurved", "False,True,False,True")]
        public void AnAlignFieldGivesFourClassesByItsValue(string engine, string placements, string cjkRotated)
        {
            IMap map = Host.NewMap();
            FeatureLayerClass layer = Host.Layer("wells", Point, "NAME,ALIGN", new object[] { "a", 1 });
            map.AddLayer(layer);

            // With ALIGN as the align field, the layer splits into four classes by its value, 0 to
            // 3.
            ITextSymbol shared = LabelAll(map, engine, "ALIGN", "");

            IAnnotateLayerProperties[] classes = Classes(layer);
            Assert.Equal(new[] { "ALIGN= 0", "ALIGN= 1", "ALIGN= 2", "ALIGN= 3" }, classes.Select(c => c.WhereClause));
            Assert.Equal(new[] { "横排", "竖排", "版面横排", "版面竖排" }, classes.Select(c => c.Class));
            Assert.All(classes, c => Assert.Equal(engine == Maplex, c is MaplexLabelEngineLayerPropertiesClass));
            Assert.All(classes, c => Assert.Equal("[NAME]", ((ILabelEngineLayerProperties)c).Expression));
            Assert.All(classes, c => Assert.Equal(12, ((ILabelEngineLayerProperties)c).Symbol.Size));
            // Placements follow the engine. The standard engine places values 0 and 2 around the
            // point and 1 and 3 at specified angles; Maplex offsets value 0 from the point and
            // curves the other three.
            Assert.Equal(placements, string.Join(",", classes.Select(Placement)));
            // Under Maplex only classes 1 and 3 rotate CJK characters, while the shared symbol
            // stays unrotated, so each class must hold its own copy rather than the shared object.
            Assert.Equal(cjkRotated, string.Join(",", classes.Select(c => ((ICharacterOrientation)((ILabelEngineLayerProperties)c).Symbol).CJKCharactersRotation)));
            Assert.False(((ICharacterOrientation)shared).CJKCharactersRotation);
        }

        [Theory]
        [InlineData(Standard, ",,,", 0)]
        [InlineData(Maplex, "ANGLE esriRotateLabelArithmetic,,,", 6)]
        public void RotationOnlyWhereTheRotationFieldExists(string engine, string withAlign, double yOffset)
        {
            // This is set before the run because the rotation type of the labels is read from
            // pubMap.
            pubMap.Type_RotationOfAnno = esriLabelRotationType.esriRotateLabelArithmetic;
            IMap map = Host.NewMap();
            FeatureLayerClass rotated = Host.Layer("rotated", Point, "NAME,ANGLE", new object[] { "a", 30.0 });
            FeatureLayerClass flat = Host.Layer("flat", Point, "NAME", new object[] { "b" });
            FeatureLayerClass aligned = Host.Layer("aligned", Point, "NAME,ALIGN,ANGLE", new object[] { "c", 0, 30.0 });
            map.AddLayer(rotated);
            map.AddLayer(flat);
            map.AddLayer(aligned);

            // rotated has ANGLE, flat does not, and aligned has both ALIGN and ANGLE, which splits
            // it into four classes.
            ITextSymbol shared = LabelAll(map, engine, "ALIGN", "ANGLE");

            ISimpleTextSymbol turned = (ISimpleTextSymbol)((ILabelEngineLayerProperties)Classes(rotated).Single()).Symbol;
            Assert.Equal("ANGLE esriRotateLabelArithmetic", Rotation(Classes(rotated).Single()));
            // Maplex also raises the rotated label to a YOffset of 6 on its own copy, and the
            // shared symbol stays at 0; the standard engine leaves the offset at 0.
            Assert.Equal(new[] { 12, yOffset }, new[] { turned.Size, turned.YOffset });
            Assert.Equal("", Rotation(Classes(flat).Single()));
            // With an align field, the standard engine rotates none of the four classes, and
            // Maplex rotates only the ALIGN= 0 class.
            Assert.Equal(withAlign, string.Join(",", Classes(aligned).Select(Rotation)));
            Assert.Equal(0, ((ISimpleTextSymbol)shared).YOffset);
        }

        /// <summary>Runs the labelling behind the licence check with a 12 pt shared symbol, which it returns.</summary>
        static ITextSymbol LabelAll(IMap map, string engine, string alignField, string angleField)
        {
            btnAnnotation button = new btnAnnotation();
            ITextSymbol symbol = new TextSymbolClass() { Size = 12 };
            // m_pDefaultSym is private, so it is set by reflection; renaming that field breaks
            // this helper without a compile error.
            typeof(btnAnnotation).GetField("m_pDefaultSym", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(button, symbol);
            // AnnotationAllLayers is called by name so these tests can choose the engine and the
            // align and angle fields that the locked dialog would not let them pick.
            Ui ui = Ui.Run(() => Host.Call(button, "AnnotationAllLayers", map, engine, "NAME", alignField, angleField));
            Assert.Empty(ui.Messages);
            return symbol;
        }

        static IAnnotateLayerProperties[] Classes(IGeoFeatureLayer layer)
        {
            IAnnotateLayerPropertiesCollection classes = layer.AnnotationProperties;
            // The collection is read by index from 0 to Count - 1, so a layer with no classes
            // gives an empty array.
            return Enumerable.Range(0, classes.Count).Select(classes.get_Properties).ToArray();
        }

        static object Placement(IAnnotateLayerProperties label)
        {
            ILabelEngineLayerProperties2 engine = (ILabelEngineLayerProperties2)label;
            IMaplexOverposterLayerProperties maplex = engine.OverposterLayerProperties as IMaplexOverposterLayerProperties;
            // Maplex classes report the Maplex point placement and others the basic one; the
            // result is boxed so both enum types join as their names in the assertions.
            return maplex != null ? (object)maplex.PointPlacementMethod : engine.BasicOverposterLayerProperties.PointPlacementMethod;
        }

        /// <summary>"FIELD TYPE" for a label rotated by a field, "" for one that is not.</summary>
        static string Rotation(IAnnotateLayerProperties label)
        {
            ILabelEngineLayerProperties2 engine = (ILabelEngineLayerProperties2)label;
            IMaplexOverposterLayerProperties maplex = engine.OverposterLayerProperties as IMaplexOverposterLayerProperties;
            // Maplex counts a label as rotated by the Enable flag of its rotation properties; the
            // standard engine counts it only when its point placement method is esriRotationField.
            if (maplex != null)
            {
                IMaplexRotationProperties r = maplex.RotationProperties;
                return r.Enable ? r.RotationField + " " + r.RotationType : "";
            }
            IBasicOverposterLayerProperties basic = engine.BasicOverposterLayerProperties;
            return basic.PointPlacementMethod == esriOverposterPointPlacementMethod.esriRotationField ? basic.RotationField + " " + basic.RotationType : "";
        }
    }
}
