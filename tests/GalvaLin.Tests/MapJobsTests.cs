/*
 * Checks three map-wide buttons by clicking them against a newly built focus map: the empty-layer
 * cleanup, the about dialog and the three buttons that open a web page. Each test starts with
 * Host.NewMap, which also empties the shared symbol rules, clicks through Ui.Click, then asserts
 * on the message texts kept, the dialogs seen or the layer names read back through Names. The web
 * test puts a shell script first on PATH so that opening the page can be observed through a file
 * the script writes.
 */
using System;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using Xunit;

namespace GalvaLin.Tests
{
    public class MapJobsTests
    {
        [Fact]
        public void ClearEmptyRemovesEmptyLayersInsideGroupsAndKeepsTheOthers()
        {
            IMap map = Host.NewMap();
            GroupLayerClass group = new GroupLayerClass() { Name = "group" };
            // Besides the group, the map holds two layers with no rows and one with a single row
            // "x", so two layers should be reported as cleared.
            group.Add(Host.Layer("emptyInGroup", esriGeometryType.esriGeometryPoint, "A"));
            group.Add(Host.Layer("full", esriGeometryType.esriGeometryPoint, "A", new object[] { "x" }));
            map.AddLayer(group);
            map.AddLayer(Host.Layer("empty", esriGeometryType.esriGeometryPolygon, "A"));

            Ui ui = Ui.Click(new btnM2SClearEmpty());

            Assert.Equal(new[] { "共清理[2]个空图层！" }, ui.Messages);
            // Names walks into groups, so the group comes before its child; both empty layers, one
            // of them inside the group, are gone.
            Assert.Equal(new[] { "group", "full" }, Names(map));
        }

        [Fact]
        public void AboutOpensTheAboutDialog()
        {
            Host.NewMap();
            // No answer is queued, so Ui cancels the dialog as soon as it sees it; Single checks
            // that it was seen once.
            Ui ui = Ui.Click(new btnM2SAbout());
            Assert.IsType<DlgAbout>(ui.Dialogs.Single());
        }

        /// <summary>
        /// Mono 6.8 first runs the address as a program found on PATH, and never reaches xdg-open after
        /// that fails (it gives up with "Cannot find the specified file"); so the stand-in opener sits
        /// where the address itself resolves on PATH and writes down the address it was started as.
        /// </summary>
        [Theory]
        [InlineData(typeof(btnM2SWeb), "annrep.html")]
        [InlineData(typeof(btnM2SHelp), "help.html")]
        [InlineData(typeof(btnM2SLog), "video.html")]
        public void WebButtonsHandTheirPageToTheDesktop(Type button, string page)
        {
            Host.NewMap();
            // A unique folder keeps each case's script and output file apart.
            string folder = Path.Combine(Path.GetTempPath(), "opener-" + Guid.NewGuid().ToString("N"));
            string site = Path.Combine(folder, "http:", "www.tool-vendor.example");
            string opened = Path.Combine(folder, "opened");
            Directory.CreateDirectory(site);
            // $0 is the PATH folder joined with the address, so removing the folder prefix leaves
            // the address itself; its double slash resolves to the single-slash directory made
            // above.
            File.WriteAllText(Path.Combine(site, page), "#!/bin/sh\nprintf '%s' \"${0#" + folder + "/}\" > " + opened + "\n");
            // Without the execute bit the PATH lookup cannot start the script.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(site, page)).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Put first so this folder is searched before any other.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                Ui.Click((ESRI.ArcGIS.Desktop.AddIns.Button)Activator.CreateInstance(button));
                string text = "";
                // Polls up to 50 times at 100 ms, about five seconds, because the script runs in
                // its own process after Click returns; a missing or empty file means it has not
                // written yet.
                for (int i = 0; i < 50 && (text = File.Exists(opened) ? File.ReadAllText(opened) : "") == ""; i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal("http://www.tool-vendor.example/" + page, text);
            }
            finally
            {
                // PATH is restored and the folder removed even when the assertion fails, so later
                // tests see the normal environment.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        static string[] Names(IMap map)
        {
            // A null UID with recursive true lists every layer, group layers included, which is
            // why the group and its child both appear.
            IEnumLayer layers = map.get_Layers(null, true);
            layers.Reset();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            ILayer layer;
            while ((layer = layers.Next()) != null)
            {
                names.Add(layer.Name);
            }
            return names.ToArray();
        }
    }
}
