/*
 * Drives the KML import path end to end. A small KML document is written beside the application:
 * one folder holds a point, a line and a closed polygon, and a second folder is empty. The
 * placemark tree form is answered by callbacks registered with Ui.WhenShown, and the text that
 * CE_SelectGEPlacemark returns is parsed back into name, kind and vertex triples. Tests that
 * expect drawing coordinates first georeference an Interface with scale 2, so file altitudes come
 * back halved. The options form tests go through WithCleanSettings, which saves AppConfig.cfg and
 * a registry key beforehand and restores both afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>Import options and picking placemarks of a KML file.</summary>
    public class KmlImportTests
    {
        /// <summary>
        /// Format text whose {0} takes the namespace, so the same document can be written as KML
        /// 2.2, under an older namespace or as non-KML XML. It must hold no other braces because it
        /// passes through string.Format. Expected orders elsewhere rely on Well, Road and Lot
        /// appearing in that order inside Site. The Lot ring repeats its first vertex as its last.
        /// </summary>
        private const string Kml22 =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<kml xmlns=\"{0}\"><Document><name>Doc</name>" +
            "<Folder><name>Site</name>" +
            "<Placemark><name>Well</name><Point><coordinates>-3.70,40.41,650</coordinates></Point></Placemark>" +
            "<Placemark><name>Road</name><LineString><coordinates>-3.701,40.411,651 -3.702,40.412,652</coordinates></LineString></Placemark>" +
            "<Placemark><name>Lot</name><Polygon><outerBoundaryIs><LinearRing><coordinates>" +
            "-3.71,40.40,600 -3.72,40.40,601 -3.72,40.39,602 -3.71,40.40,600</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark>" +
            "</Folder><Folder><name>Empty</name></Folder></Document></kml>";

        /// <summary>
        /// Every call writes the same file in the application folder and overwrites any earlier
        /// one, so each caller deletes it in a finally block.
        /// </summary>
        private static string WriteKml(string ns = "http://www.opengis.net/kml/2.2", string text = Kml22)
        {
            string file = Path.Combine(Ui.AppPath, "kmlimport_test.kml");
            File.WriteAllText(file, string.Format(text, ns));
            return file;
        }

        /// <summary>An Interface with origin (440000, 4470000), rotation 0.3 rad, scale 2, grid UTM 30N.</summary>
        private static Interface GeoReferenced()
        {
            Interface iface = new Interface();
            iface.CE_InitCE();
            // The five values are origin x, origin y, rotation in radians, scale and grid code
            // 32630, as the summary describes. The call must report 1 or the test stops here.
            Assert.Equal(1, iface.CE_SetGeoRefParams(new double[] { 440000, 4470000, 0.3, 2, 32630 }));
            return iface;
        }

        /// <summary>Placemarks of a LispString as (name, kind, vertices).</summary>
        private static (string Name, int Kind, double[][] Vertices)[] Parse(string lisp)
        {
            // Each placemark is expected as ("name" kind ((x y z)(x y z)...)): group 1 is the
            // name, group 2 a single-digit kind, and group 3 the run of parenthesized vertices.
            // Each vertex is split on single spaces and parsed with the invariant culture. For
            // example, ("Well" 2 ((1 2 3))) gives ("Well", 2, [[1,2,3]]). Both "" and "()" match
            // nothing and give an empty array.
            return Regex.Matches(lisp, "\\(\"([^\"]*)\" (\\d) \\(((?:\\([^()]*\\))*)\\)\\)").Cast<Match>()
                .Select(m => (m.Groups[1].Value, int.Parse(m.Groups[2].Value),
                    Regex.Matches(m.Groups[3].Value, "\\(([^()]*)\\)").Cast<Match>()
                        .Select(v => v.Groups[1].Value.Split(' ').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray())
                        .ToArray()))
                .ToArray();
        }

        /// <summary>Checks every node of the shown tree, then accepts.</summary>
        private static void CheckAllAndAccept(frmKmlTree f)
        {
            // Only the root nodes are set here. Reaching the placemarks relies on the form passing
            // a check down to child nodes, which KmlTree_CheckingAFolderChecksItsPlacemarks
            // exercises.
            foreach (TreeNode node in Ui.Field<TreeView>(f, "tvwKml").Nodes)
            {
                node.Checked = true;
            }
            // The handler is invoked directly, the same way for every form in these tests, rather
            // than by a simulated click.
            Ui.Call(f, "btnAccept_Click");
        }

        /// <summary>Closes the next message box shown and gives its caption (Mono's MessageBoxForm).</summary>
        private static Func<string> CloseNextMessageBox()
        {
            string caption = null;
            // A WinForms timer ticks on the UI thread, so it keeps firing while a modal message
            // box runs its own message loop. It polls every 50 ms until a visible form whose type
            // name contains MessageBox appears.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                // The timer stops after the first box it finds, so each call closes exactly one
                // message box.
                timer.Stop();
                timer.Dispose();
                caption = box.Text;
                box.Close();
            };
            timer.Start();
            // The caption is read lazily. It stays null until a box has been closed, so call this
            // only after the action that shows the box.
            return () => caption;
        }

        private static string[] TreeTexts(frmKmlTree f)
        {
            return Flatten(Ui.Field<TreeView>(f, "tvwKml").Nodes).Select(n => n.Text).ToArray();
        }

        private static TreeNode[] Flatten(TreeNodeCollection nodes)
        {
            // Depth-first, with each parent listed before its children, so the test document
            // yields Doc, Site, then the placemarks that are kept.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes))).ToArray();
        }

        [Fact]
        public void SelectGEPlacemark_ReturnsCheckedPlacemarksInDrawingUnits()
        {
            Interface iface = GeoReferenced();
            string file = WriteKml();
            try
            {
                Ui.WhenShown<frmKmlTree>(CheckAllAndAccept);
                // The arguments are the file, a title, and the polygon, polyline and point kinds,
                // all on. They are followed by three altitude flags: terrain for lines, terrain
                // for points and elevation zero, all off here, as the later tests show. Then come
                // grid 32630 and -1.
                var pms = Parse(iface.CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 0, 0, 0, 32630, -1));

                Assert.Equal(new[] { "Well", "Road", "Lot" }, pms.Select(p => p.Name));
                // Kind codes: point 2, polyline 1, polygon 0.
                Assert.Equal(new[] { 2, 1, 0 }, pms.Select(p => p.Kind));
                // The polygon's closing vertex is not repeated.
                Assert.Equal(new[] { 1, 2, 3 }, pms.Select(p => p.Vertices.Length));

                // The second Road vertex comes from -3.702,40.412,652 in the file. Sending it back
                // through CE_UTMtoWGS84 on the same georeferenced Interface must give "lat, lon"
                // within 7 decimals.
                double[] road = pms[1].Vertices[1];
                string[] latLon = iface.CE_UTMtoWGS84(road[0], road[1]).Split(new[] { ", " }, StringSplitOptions.None);
                Assert.Equal(40.412, double.Parse(latLon[0]), 7);
                Assert.Equal(-3.702, double.Parse(latLon[1]), 7);
                // 652 / 2.0 = 326, because the georeference scale is 2 and no altitude flag is
                // set.
                Assert.Equal(652 / 2.0, road[2]); // the file's altitude in drawing units
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SelectGEPlacemark_CancelOrNothingChecked_GiveEmptyOrNoPlacemarks()
        {
            Interface iface = GeoReferenced();
            string file = WriteKml();
            try
            {
                Ui.WhenShown<frmKmlTree>(f => Ui.Field<Button>(f, "btnCancel").PerformClick());
                // Cancel gives an empty string, while accepting with nothing checked gives "()",
                // an empty list. Parse treats both as no placemarks.
                Assert.Equal("", iface.CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 0, 0, 0, 32630, -1));

                Ui.WhenShown<frmKmlTree>(f => Ui.Call(f, "btnAccept_Click"));
                Assert.Equal("()", iface.CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 0, 0, 0, 32630, -1));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void KmlTree_ShowsOnlyTheKindsAskedForAndDropsEmptyFolders()
        {
            string file = WriteKml();
            try
            {
                // The first three flags select polygons, polylines and points, in that order. The
                // Empty folder never appears. With no kind selected, even Doc and Site are
                // dropped.
                Assert.Equal(new[] { "Doc", "Site", "Lot" }, TreeTexts(new frmKmlTree(file, true, false, false, false, false, false, null)));
                Assert.Equal(new[] { "Doc", "Site", "Road" }, TreeTexts(new frmKmlTree(file, false, true, false, false, false, false, null)));
                Assert.Equal(new[] { "Doc", "Site", "Well" }, TreeTexts(new frmKmlTree(file, false, false, true, false, false, false, null)));
                Assert.Empty(TreeTexts(new frmKmlTree(file, false, false, false, false, false, false, null)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void KmlTree_CheckingAFolderChecksItsPlacemarks()
        {
            string file = WriteKml();
            try
            {
                bool allChecked = false;
                Ui.WhenShown<frmKmlTree>(f =>
                {
                    // Nodes[0] is Doc and its first child is Site.
                    TreeNode site = Ui.Field<TreeView>(f, "tvwKml").Nodes[0].Nodes[0];
                    site.Checked = true;
                    allChecked = site.Nodes.Cast<TreeNode>().All(n => n.Checked);
                    // Unchecking Well after the cascade shows that a child can be cleared on its
                    // own, leaving Road and Lot.
                    site.Nodes[0].Checked = false;
                    Ui.Call(f, "btnAccept_Click");
                });
                var pms = Parse(GeoReferenced().CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 0, 0, 0, 32630, -1));
                Assert.True(allChecked);
                Assert.Equal(new[] { "Road", "Lot" }, pms.Select(p => p.Name));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void KmlTree_ReadsOlderGoogleNamespaces()
        {
            string file = WriteKml("http://earth.google.com/kml/2.1");
            try
            {
                Assert.Equal(new[] { "Doc", "Site", "Well" }, TreeTexts(new frmKmlTree(file, false, false, true, false, false, false, null)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SelectGEPlacemark_MissingOrNonKmlFile_ShowsMessageAndReturnsEmpty()
        {
            Interface iface = GeoReferenced();
            // A GPX namespace gives well-formed XML that is not KML. The loop then repeats with a
            // path that does not exist.
            string file = WriteKml("http://www.topografix.com/GPX/1/1");
            try
            {
                foreach (string name in new[] { file, file + ".missing" })
                {
                    Func<string> caption = CloseNextMessageBox();
                    // Should the tree stay open, it is closed so that the test fails, not hangs.
                    bool stayedOpen = false;
                    // After 3 s this guard closes any open tree form and sets stayedOpen, so a
                    // tree that opens by mistake makes the test fail instead of blocking
                    // ShowDialog forever.
                    using (var guard = new Timer { Interval = 3000 })
                    {
                        guard.Tick += (s, e) => Application.OpenForms.OfType<frmKmlTree>().ToList().ForEach(f => { stayedOpen = true; f.Close(); });
                        guard.Start();
                        Assert.Equal("", iface.CE_SelectGEPlacemark(name, "Import", 1, 1, 1, 0, 0, 0, 32630, -1));
                    }
                    // Both cases must show one message box captioned with the product name.
                    Assert.Equal(CEProductNames.MAINPRODUCTNAME, caption());
                    Assert.False(stayedOpen);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SelectGEPlacemark_ElevationZeroWinsOverTerrainAndFile()
        {
            Interface iface = GeoReferenced();
            string file = WriteKml();
            try
            {
                Ui.WhenShown<frmKmlTree>(CheckAllAndAccept);
                // All three altitude flags are on. 6 is the vertex count: 1 + 2 + 3, with the
                // polygon's closing vertex dropped.
                var pms = Parse(iface.CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 1, 1, 1, 32630, -1));
                Assert.Equal(6, pms.SelectMany(p => p.Vertices).Count());
                Assert.All(pms.SelectMany(p => p.Vertices), v => Assert.Equal(0, v[2]));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SelectGEPlacemark_TerrainForPolylinesOrForPoints_OthersKeepTheFileAltitude()
        {
            string file = WriteKml();
            try
            {
                Interface iface = GeoReferenced();
                // The ground altitudes below come from GetGroundAltitude on this same Interface
                // after GlobePage.PlayOnce has run. They are compared unscaled and to 6 decimals.
                GlobePage.PlayOnce(iface);
                Ui.WhenShown<frmKmlTree>(CheckAllAndAccept);
                var pms = Parse(iface.CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 1, 0, 0, 32630, -1));
                // Terrain for lines covers both the Road and the Lot ring, while the point keeps
                // 650 / 2.0 = 325 from the file. GetGroundAltitude takes latitude first.
                Assert.Equal(650 / 2.0, pms[0].Vertices[0][2]);
                Assert.Equal(iface.GetGroundAltitude(40.412, -3.702), pms[1].Vertices[1][2], 6);
                Assert.Equal(iface.GetGroundAltitude(40.39, -3.72), pms[2].Vertices[2][2], 6);

                Ui.WhenShown<frmKmlTree>(CheckAllAndAccept);
                // The point terrain flag alone swaps the roles. The Well takes the ground
                // altitude, and Road and Lot keep 652 / 2.0 and 602 / 2.0.
                pms = Parse(iface.CE_SelectGEPlacemark(file, "Import", 1, 1, 1, 0, 1, 0, 32630, -1));
                Assert.Equal(iface.GetGroundAltitude(40.41, -3.70), pms[0].Vertices[0][2], 6);
                Assert.Equal(652 / 2.0, pms[1].Vertices[1][2]);
                Assert.Equal(602 / 2.0, pms[2].Vertices[2][2]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Opens the options form (CE_ImportObjectsFromGEOptions refuses without a license here) as
        /// the host would, with AppConfig.cfg and the Google Earth registry key put back afterwards.
        /// </summary>
        private static string ShowOptions(Action<frmImportObjectsFromGEOptions> act)
        {
            Interface iface = new Interface();
            // The layer list, the style list and the preselected "Roads" and "Notes" appear later
            // in the returned LispString.
            var frm = new frmImportObjectsFromGEOptions(iface, new[] { "0", "Roads", "Wells" }, new[] { "Standard", "Notes" }, "Roads", "Notes");
            // The callback is registered before ShowDialog, which blocks until the form closes. An
            // empty string is returned for any result other than OK.
            Ui.WhenShown(act);
            frm.ShowDialog();
            return frm.DialogResult == DialogResult.OK ? frm.LispString : "";
        }

        private static void WithCleanSettings(Action<string> test)
        {
            string cfg = Path.Combine(Ui.AppPath, "AppConfig.cfg");
            // The raw bytes are kept, or null if there is no file, so that finally can restore the
            // file exactly or remove one the test created.
            byte[] saved = File.Exists(cfg) ? File.ReadAllBytes(cfg) : null;
            string dir = Path.Combine(Ui.AppPath, "kmlimport_ge");
            Directory.CreateDirectory(dir);
            // The registry value points the options form at this folder, and the form is expected
            // to propose the myplaces.kml placed in it.
            File.WriteAllText(Path.Combine(dir, "myplaces.kml"), string.Format(Kml22, "http://www.opengis.net/kml/2.2"));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Google\\Google Earth Pro"))
            {
                key.SetValue("KMLPath", dir);
            }
            try
            {
                test(dir);
            }
            finally
            {
                // Removes the key and everything under it.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Google\\Google Earth Pro");
                Directory.Delete(dir, true);
                if (saved != null) File.WriteAllBytes(cfg, saved); else File.Delete(cfg);
            }
        }

        [Fact]
        public void ImportOptions_AcceptReturnsTheArgumentsOfSelectGEPlacemark()
        {
            WithCleanSettings(dir =>
            {
                string lisp = ShowOptions(f =>
                {
                    Ui.Field<CheckBox>(f, "chkPoints").Checked = false;
                    Ui.Field<CheckBox>(f, "chkElevPolylines").Checked = true;
                    Ui.Call(f, "btnAccept_Click");
                });
                // Expected order: the file with forward slashes, the layer, the style, then
                // polygons, polylines, points, terrain for lines, terrain for points and elevation
                // zero. Turning points off and line terrain on gives 1 1 0 1 0 0.
                Assert.Equal("(\"" + (dir + "\\myplaces.kml").Replace('\\', '/') + "\" \"Roads\" \"Notes\" 1 1 0 1 0 0)", lisp);
            });
        }

        [Fact]
        public void ImportOptions_RestoresTheLastChoices()
        {
            WithCleanSettings(dir =>
            {
                ShowOptions(f =>
                {
                    Ui.Field<CheckBox>(f, "chkPolygons").Checked = false;
                    Ui.Field<CheckBox>(f, "chkElevationZero").Checked = true;
                    Ui.Call(f, "btnAccept_Click");
                });
                // The second form is accepted untouched, so the choices made in the first dialog
                // must carry over: polygons off and elevation zero on give 0 1 1 0 0 1.
                string lisp = ShowOptions(f => Ui.Call(f, "btnAccept_Click"));
                Assert.EndsWith("\"Roads\" \"Notes\" 0 1 1 0 0 1)", lisp);
            });
        }

        [Fact]
        public void ImportOptions_RefusesAMissingFileOrNoKind()
        {
            WithCleanSettings(dir =>
            {
                string first = null, second = null, stayed = null;
                string lisp = ShowOptions(f =>
                {
                    // First case: an empty file path. Second case: a valid file but no kind
                    // checked. Each press must show a refusal box and leave the form open.
                    Ui.Field<TextBox>(f, "txbKmlFile").Text = "";
                    Func<string> caption = CloseNextMessageBox();
                    Ui.Call(f, "btnAccept_Click");
                    first = caption();

                    Ui.Field<TextBox>(f, "txbKmlFile").Text = Path.Combine(dir, "myplaces.kml");
                    foreach (string chk in new[] { "chkPolygons", "chkOpenPolylines", "chkPoints" })
                    {
                        Ui.Field<CheckBox>(f, chk).Checked = false;
                    }
                    caption = CloseNextMessageBox();
                    Ui.Call(f, "btnAccept_Click");
                    second = caption();

                    // "True " means the form is still visible and LispString is still empty.
                    // Closing it here makes ShowDialog return without OK, so ShowOptions yields
                    // "".
                    stayed = f.Visible + " " + f.LispString;
                    f.Close();
                });
                Assert.Equal("", lisp);
                Assert.Equal("True ", stayed);
                Assert.Equal(CEProductNames.MAINPRODUCTNAME, first);
                Assert.Equal(CEProductNames.MAINPRODUCTNAME, second);
            });
        }
    }
}
