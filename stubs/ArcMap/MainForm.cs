/*
 * Stands in for the ArcMap window: the add-in's toolbar (from its Config.esriaddinx), the table of
 * contents as a tree that shows what the add-in set on the map, and the status bar.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Maplex;
using AddInButton = ESRI.ArcGIS.Desktop.AddIns.Button;

namespace ArcMapHost
{
    /// <summary>
    /// Loads the add-in's buttons from its config, then calls each button's Update every 500 ms to
    /// set its enabled state. Click runs with that timer stopped. After each click, and once for
    /// each batch of ContentsChanged events, the tree is rebuilt from the focus map. Checking a
    /// layer node in the tree sets that layer's Visible.
    /// </summary>
    class MainForm : Form
    {
        readonly IMap map;
        readonly ToolStrip toolStrip = new ToolStrip();
        readonly TreeView tree = new TreeView();
        readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        readonly Timer timer = new Timer();
        bool building;
        bool rebuildPending;

        public MainForm(IApplication app, string addinFolder, string mapFolder)
        {
            map = ((IMxDocument)app.Document).FocusMap;
            Text = "ArcMap (stand-in) - " + Path.GetFileName(Path.GetFullPath(mapFolder).TrimEnd('/'));
            Width = 1100;
            Height = 700;
            toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
            tree.Dock = DockStyle.Fill;
            tree.CheckBoxes = true;
            tree.BeforeCheck += (s, e) => e.Cancel = !building && !(e.Node.Tag is ILayer);
            tree.AfterCheck += (s, e) =>
            {
                if (!building && e.Node.Tag is ILayer)
                {
                    ((ILayer)e.Node.Tag).Visible = e.Node.Checked;
                }
            };
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(statusLabel);
            Controls.Add(tree);
            Controls.Add(statusStrip);
            Controls.Add(toolStrip);

            LoadAddIn(addinFolder);
            StandInHost.ContentsChanged += OnContentsChanged;
            StandInHost.StatusMessage += OnStatusMessage;
            RebuildTree();
            timer.Interval = 500;
            timer.Tick += (s, e) => UpdateButtons();
            timer.Start();
        }

        // <AddIn library= namespace=>: each toolbar's <Items><Button refID=> names a
        // <Commands><Button id= class= caption= tip=>.
        void LoadAddIn(string addinFolder)
        {
            XDocument config = XDocument.Load(Path.Combine(addinFolder, "Config.esriaddinx"));
            XElement addIn = config.Descendants().First(e => e.Name.LocalName == "AddIn");
            // The add-in's own dependencies (log4net, System.Resources.Extensions, ...) load from its folder.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string path = Path.Combine(addinFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            Assembly library = Assembly.LoadFrom(Path.Combine(addinFolder, (string)addIn.Attribute("library")));
            var commands = addIn.Descendants().Where(e => e.Name.LocalName == "Button" && e.Attribute("id") != null)
                .ToDictionary(e => (string)e.Attribute("id"));
            // All toolbars share this one strip, split by separators, whereas ArcMap shows each
            // toolbar as a bar of its own. Only Button items are read, so tools, combo boxes or
            // menus listed in the config are not shown.
            foreach (XElement toolbar in addIn.Descendants().Where(e => e.Name.LocalName == "Toolbar"))
            {
                if (toolStrip.Items.Count > 0)
                {
                    toolStrip.Items.Add(new ToolStripSeparator());
                }
                foreach (XElement item in toolbar.Descendants().Where(e => e.Name.LocalName == "Button"))
                {
                    XElement command = commands[(string)item.Attribute("refID")];
                    Type type = library.GetType((string)addIn.Attribute("namespace") + "." + (string)command.Attribute("class"), true);
                    ToolStripButton button = new ToolStripButton((string)command.Attribute("caption"));
                    button.ToolTipText = (string)command.Attribute("tip");
                    button.Tag = (AddInButton)Activator.CreateInstance(type);
                    button.Click += OnButtonClick;
                    toolStrip.Items.Add(button);
                }
            }
        }

        // A button that throws in Update is shown once and then left disabled.
        void UpdateButtons()
        {
            foreach (ToolStripItem item in toolStrip.Items)
            {
                AddInButton button = item.Tag as AddInButton;
                if (button == null)
                {
                    continue;
                }
                try
                {
                    button.Update();
                    item.Enabled = button.Enabled;
                }
                catch (Exception ex)
                {
                    item.Tag = null;
                    item.Enabled = false;
                    timer.Stop();
                    ShowError(ex);
                    timer.Start();
                }
            }
        }

        void OnButtonClick(object sender, EventArgs e)
        {
            AddInButton button = ((ToolStripItem)sender).Tag as AddInButton;
            if (button == null)
            {
                return;
            }
            timer.Stop();
            try
            {
                button.Click();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                RebuildTree();
                timer.Start();
            }
        }

        void ShowError(Exception ex)
        {
            MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        void OnContentsChanged(object sender, EventArgs e)
        {
            if (!rebuildPending && IsHandleCreated)
            {
                rebuildPending = true;
                BeginInvoke((Action)RebuildTree);
            }
        }

        void OnStatusMessage(string text)
        {
            statusLabel.Text = text;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            StandInHost.ContentsChanged -= OnContentsChanged;
            StandInHost.StatusMessage -= OnStatusMessage;
            base.OnFormClosed(e);
        }

        void RebuildTree()
        {
            rebuildPending = false;
            building = true;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            tree.Nodes.Add("Reference scale: " + map.ReferenceScale.ToString(CultureInfo.InvariantCulture));
            tree.Nodes.Add("Label engine: " + map.AnnotationEngine.Name);
            IEnumLayer layers = map.get_Layers(null, false);
            layers.Reset();
            ILayer layer;
            while ((layer = layers.Next()) != null)
            {
                tree.Nodes.Add(LayerNode(layer));
            }
            tree.ExpandAll();
            tree.Nodes[0].EnsureVisible();
            tree.EndUpdate();
            building = false;
        }

        TreeNode LayerNode(ILayer layer)
        {
            TreeNode node = new TreeNode(layer.Name);
            node.Tag = layer;
            node.Checked = layer.Visible;
            if (layer is ICompositeLayer)
            {
                ICompositeLayer group = (ICompositeLayer)layer;
                for (int i = 0; i < group.Count; i++)
                {
                    node.Nodes.Add(LayerNode(group.get_Layer(i)));
                }
                return node;
            }
            IGeoFeatureLayer geoLayer = layer as IGeoFeatureLayer;
            if (geoLayer == null)
            {
                return node;
            }
            if (geoLayer.FeatureClass != null)
            {
                node.Text += " (" + geoLayer.FeatureClass.FeatureCount(null) + " features)";
            }
            node.Nodes.Add(RendererNode(geoLayer.Renderer));
            node.Nodes.Add("Labels displayed: " + geoLayer.DisplayAnnotation);
            node.Nodes.Add(LabelClassesNode(geoLayer.AnnotationProperties));
            return node;
        }

        // The renderer's description gives its kind, fields, default symbol and rotation.
        static TreeNode RendererNode(IFeatureRenderer renderer)
        {
            TreeNode node = new TreeNode("Renderer: " + renderer);
            IUniqueValueRenderer uniqueValues = renderer as IUniqueValueRenderer;
            for (int i = 0; uniqueValues != null && i < uniqueValues.ValueCount; i++)
            {
                string value = uniqueValues.get_Value(i);
                node.Nodes.Add("Value \"" + value + "\", label \"" + uniqueValues.get_Label(value) + "\": "
                    + uniqueValues.get_Symbol(value));
            }
            return node;
        }

        static TreeNode LabelClassesNode(IAnnotateLayerPropertiesCollection classes)
        {
            TreeNode node = new TreeNode("Label classes: " + classes.Count);
            for (int i = 0; i < classes.Count; i++)
            {
                IAnnotateLayerProperties properties = classes.get_Properties(i);
                TreeNode item = node.Nodes.Add("Class \"" + properties.Class + "\", where \"" + properties.WhereClause + "\"");
                ILabelEngineLayerProperties engine = properties as ILabelEngineLayerProperties;
                if (engine == null)
                {
                    continue;
                }
                item.Nodes.Add("Expression: " + engine.Expression);
                item.Nodes.Add("Symbol: " + engine.Symbol);
                object placement = engine is ILabelEngineLayerProperties2
                    ? (object)((ILabelEngineLayerProperties2)engine).OverposterLayerProperties : engine.BasicOverposterLayerProperties;
                IBasicOverposterLayerProperties basicPlacement = placement as IBasicOverposterLayerProperties;
                IMaplexOverposterLayerProperties maplexPlacement = placement as IMaplexOverposterLayerProperties;
                if (basicPlacement != null)
                {
                    item.Nodes.Add("Standard placement: " + basicPlacement.PointPlacementMethod);
                    if (!string.IsNullOrEmpty(basicPlacement.RotationField))
                    {
                        item.Nodes.Add("Rotation field: " + basicPlacement.RotationField + ", " + basicPlacement.RotationType);
                    }
                }
                else if (maplexPlacement != null)
                {
                    item.Nodes.Add("Maplex placement: " + maplexPlacement.PointPlacementMethod);
                    IMaplexRotationProperties rotation = maplexPlacement.RotationProperties;
                    if (rotation != null && rotation.Enable)
                    {
                        item.Nodes.Add("Rotation field: " + rotation.RotationField + ", " + rotation.RotationType);
                    }
                }
            }
            return node;
        }
    }
}
