/*
 * Exercises the globe view through Interface without a running page: GlobePage plays the page's
 * success callback, after which the camera, ground altitude and image capture calls are checked
 * against the plugin object's view and terrain. Tests built with NewGlobe share one georeference,
 * so drawing lengths are multiplied by Scale; camera altitude and KML range come out as the
 * governing side of the area times Scale times 1.15 or 1.75, while ground altitude is divided by
 * Scale. The KML tests build one sample document through the CE_ KML calls, write it to a file and
 * query it with XPath in the KML 2.2 namespace. Screenshot tests paint a known scene, and registry
 * tests create keys under HKEY_CURRENT_USER and delete them afterwards.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GEPlugin;
using Microsoft.Win32;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>
    /// Plays the part of ge.html, whose script the WebBrowser does not run under Mono.
    /// </summary>
    public static class GlobePage
    {
        /// <summary>
        /// Once CE_InitGE waits on a form that is not initialized, hands it a plugin stand-in told
        /// the form's view size, as the page's success callback does.
        /// </summary>
        public static void PlayOnce(Interface iface)
        {
            // A Forms timer, so its ticks run on the UI thread whenever messages are pumped, every
            // 20 ms until a form is waiting.
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                frmGE f = iface._fGE;
                // Until the form exists, is live and is still uninitialized there is nothing to
                // answer; later ticks try again.
                if (f == null || f.IsDisposed || f.Initialized) return;
                // Stopped before answering so each PlayOnce answers once.
                timer.Stop();
                timer.Dispose();
                var ge = new GEPluginCoClass();
                // The view size is taken from the form, so later camera and image calculations see
                // the same pixel dimensions.
                ge.SetViewSize(f.ViewWidth, f.ViewHeight);
                f.JSInitSuccessCallback_(ge);
            };
            timer.Start();
        }
    }

    /// <summary>
    /// Globe and KML tests; each test that gets a working globe ends with CE_DeInitGE so no form
    /// outlives it.
    /// </summary>
    public class GlobeKmlTests
    {
        // Origin (500000, 4000000) in UTM zone 30 north, no rotation, 2 metres per drawing unit.
        private const double Scale = 2;

        /// <summary>
        /// Sets the shared georeference, arms GlobePage before CE_InitGE so the callback can arrive
        /// during the wait, and guards the wait with CancelAfter; 1 is the success result.
        /// </summary>
        private static Interface NewGlobe()
        {
            var iface = new Interface();
            Assert.Equal(1, iface.CE_SetGeoRefParams(new double[] { 500000, 4000000, 0, Scale, 32630 }));
            GlobePage.PlayOnce(iface);
            // Disposing the timer at the end of the using stops it, so the cancel cannot reach a
            // later call.
            using (CancelAfter(iface))
            {
                Assert.Equal(1, iface.CE_InitGE(-1));
            }
            return iface;
        }

        /// <summary>
        /// Cancels a CE_InitGE wait that is still running after 10 s, so a broken callback fails
        /// the test instead of hanging it.
        /// </summary>
        private static Timer CancelAfter(Interface iface)
        {
            var timer = new Timer { Interval = 10000 };
            // Not stopped in the handler: it keeps setting Cancel every 10 s until the caller's
            // using block disposes it.
            timer.Tick += (s, e) => iface.Cancel = true;
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The plugin object GlobePage handed over, cast back to reach its view and terrain.
        /// </summary>
        private static GEPluginCoClass Ge(Interface iface) => (GEPluginCoClass)iface._fGE.m_ge;

        /// <summary>
        /// A camera copied from the current view, the source of the latitude, longitude, tilt and
        /// altitude checks.
        /// </summary>
        private static KmlCameraCoClass Camera(Interface iface) => Ge(iface).getView().copyAsCamera(0);

        /// <summary>
        /// Ground height the tests expect at a latitude and longitude in degrees: 500, give or take
        /// at most 250, changing quickly with position.
        /// </summary>
        private static double Terrain(double lat, double lon) =>
            500 + 250 * Math.Sin(100 * lat * Math.PI / 180) * Math.Cos(100 * lon * Math.PI / 180);

        /// <summary>
        /// Scratch files go beside the program; each test deletes what it writes.
        /// </summary>
        private static string Tmp(string name) => Path.Combine(Ui.AppPath, name);

        [Fact]
        public void InitShowDeInit_PageSuccessGives1_DeInitThenInitBuildsNewForm()
        {
            Interface iface = NewGlobe();
            frmGE first = iface._fGE;
            // Initialized is true once the success callback has run.
            Assert.True(iface.Initialized);

            iface.CE_ShowGE();
            Assert.True(first.Visible);

            // DeInit disposes the form and clears the reference, so the next CE_InitGE must build
            // a new one.
            iface.CE_DeInitGE();
            Assert.Null(iface._fGE);
            Assert.True(first.IsDisposed);

            // The first PlayOnce stopped itself after answering, so the second initialization
            // needs a new one.
            GlobePage.PlayOnce(iface);
            Assert.Equal(1, iface.CE_InitGE(-1));
            Assert.NotSame(first, iface._fGE);
            iface.CE_DeInitGE();
        }

        [Fact]
        public void InitGE_PageFailureGives0AndClosesTheForm()
        {
            var iface = new Interface();
            // Answers the first form that appears with the failure callback instead of the success
            // one.
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                if (iface._fGE == null) return;
                timer.Stop();
                iface._fGE.JSInitFailureCallback_("ERR_CREATE_PLUGIN");
            };
            timer.Start();

            using (CancelAfter(iface))
            {
                Assert.Equal(0, iface.CE_InitGE(-1));
            }
            // After a failure the form is disposed but _fGE still refers to it.
            Assert.True(iface._fGE.IsDisposed);
            timer.Dispose();
        }

        [Fact]
        public void SetViewUTM_PutsCameraStraightDownOverThePoint()
        {
            Interface iface = NewGlobe();

            Assert.Equal(1, iface.CE_SetViewUTM(10, 20, 1000, 500, 0, 0, -1));

            // UTMtoWGS84Array takes drawing coordinates and returns longitude first, then
            // latitude, which is why ll[1] is compared with the camera's latitude.
            double[] ll = iface.UTMtoWGS84Array(10, 20);
            KmlCameraCoClass cam = Camera(iface);
            Assert.Equal(ll[1], cam.getLatitude(), 9);
            Assert.Equal(ll[0], cam.getLongitude(), 9);
            // Tilt 0 is the straight-down view.
            Assert.Equal(0, cam.getTilt());
            iface.CE_DeInitGE();
        }

        [Fact]
        public void SetViewUTM_CancelOnTheWaitForm_Gives0AndClosesIt()
        {
            Interface iface = NewGlobe();
            // Queued before the call, so the Cancel click lands as soon as the wait form appears.
            Ui.WhenShown<frmWait>(f => Ui.Call(f, "btnCancel_Click"));

            // The fifth argument is 30 here and 0 in the next test, whose name calls that no extra
            // wait; cancelled, the call returns 0 and no wait form stays visible.
            Assert.Equal(0, iface.CE_SetViewUTM(10, 20, 1000, 500, 30, 1, -1));
            Assert.DoesNotContain(Application.OpenForms.OfType<frmWait>(), f => f.Visible);
            iface.CE_DeInitGE();
        }

        [Fact]
        public void SetViewUTM_NoExtraWait_Gives1AndClosesTheWaitForm()
        {
            Interface iface = NewGlobe();

            // With no extra wait the call completes by itself, returns 1 and leaves no wait form
            // visible.
            Assert.Equal(1, iface.CE_SetViewUTM(10, 20, 1000, 500, 0, 1, -1));
            Assert.DoesNotContain(Application.OpenForms.OfType<frmWait>(), f => f.Visible);
            iface.CE_DeInitGE();
        }

        [Fact]
        public void CameraAltitude_WiderSideOfTheAreaGoverns_ZeroAreaGives100Units()
        {
            Interface iface = NewGlobe();
            // The 800 by 600 view is less wide (1.33) than a 1000 by 500 area (2): width governs.
            iface.CE_SetViewUTM(0, 0, 1000, 500, 0, 0, -1);
            // 1000 drawing units times Scale 2 is 2000, times 1.15 an altitude of 2300.
            Assert.Equal(1000 * Scale * 1.15, Camera(iface).getAltitude(), 6);

            iface.CE_SetViewUTM(0, 0, 500, 1000, 0, 0, -1);
            // A 500 by 1000 area is narrower (0.5) than the view, so its height governs: 1000 × 2
            // × 1.75 = 3500.
            Assert.Equal(1000 * Scale * 1.75, Camera(iface).getAltitude(), 6);

            iface.CE_SetViewUTM(0, 0, 0, 1000, 0, 0, -1);
            // With a zero width the expected altitude ignores the 1000 height and is 100 units ×
            // Scale = 200.
            Assert.Equal(100 * Scale, Camera(iface).getAltitude(), 6);

            // In degrees, the extent is measured in drawing units between two projected points.
            Assert.Equal(1, iface.CE_SetView(36.1, -3.0, 0.01, 0.001, 0, 0, -1));
            // The 0.01-degree width is split evenly about longitude -3.0, and each point goes in
            // as longitude, then latitude.
            double[] w = iface.WGS84toUTMArray(-3.005, 36.1);
            double[] e = iface.WGS84toUTMArray(-2.995, 36.1);
            Assert.Equal(Math.Abs(e[0] - w[0]) * Scale * 1.15, Camera(iface).getAltitude(), 6);
            // The latitude given is the camera's centre latitude.
            Assert.Equal(36.1, Camera(iface).getLatitude(), 9);
            iface.CE_DeInitGE();
        }

        [Fact]
        public void GroundAltitude_IsTerrainDividedByScale_ViewMissGives0_TerrainOffGives0()
        {
            Interface iface = NewGlobe();
            // A view is set first because the view-based lookup only answers for points in it;
            // 100000 units east lies outside and gives 0.
            iface.CE_SetViewUTM(0, 0, 1000, 500, 0, 0, -1);
            double[] ll = iface.UTMtoWGS84Array(10, 20);
            // Expected height in drawing units: the terrain height divided by Scale 2.
            double expected = Terrain(ll[1], ll[0]) / Scale;

            Assert.Equal(expected, iface.CE_GetUTMGroundAltitude(10, 20), 6);
            // The view-based lookup is checked to three decimals only, the direct one to six.
            Assert.Equal(expected, iface.CE_GEtUTMViewGroundAltitude(10, 20), 3);
            Assert.Equal(0, iface.CE_GEtUTMViewGroundAltitude(100000, 20));

            // With the terrain layer hidden the direct lookup returns 0 as well.
            iface.CE_SetTerrainLayerVisibility(0);
            Assert.Equal(0, iface.CE_GetUTMGroundAltitude(10, 20));
            iface.CE_DeInitGE();
        }

        [Fact]
        public void SaveDisplayedImage_WritesImage_CornersConvertBackToHitTestCorners()
        {
            Interface iface = NewGlobe();
            iface.CE_SetViewUTM(0, 0, 1000, 500, 0, 0, -1);
            string file = Tmp("globe_view.png");
            try
            {
                // The seven values are origin x and y, a length and an angle in drawing units that
                // reach the upper right corner, the image's pixel width and height, and a seventh
                // left unchecked here.
                double[] r = iface.CE_SaveDisplayedImage(file, 0, "PNG");

                Assert.True(File.Exists(file));
                Assert.Equal(7, r.Length);
                Assert.Equal(iface._fGE.ViewWidth, r[4]);
                Assert.Equal(iface._fGE.ViewHeight, r[5]);
                Assert.False(iface._fGE.Visible);

                // Hit tests at x = 0 and x = view width, with y = view height, give the ground
                // under the image's two upper corners; the corners built from r must land on them
                // to seven decimals.
                GEHitTestResultCoClass tl = Ge(iface).getView().hitTest(0, 0, (float)r[5], 0, 0);
                GEHitTestResultCoClass tr = Ge(iface).getView().hitTest((float)r[4], 0, (float)r[5], 0, 0);
                double[] p0 = iface.UTMtoWGS84Array(r[0], r[1]);
                // Second corner: from the origin, r[2] units along angle r[3].
                double[] p1 = iface.UTMtoWGS84Array(r[0] + r[2] * Math.Cos(r[3]), r[1] + r[2] * Math.Sin(r[3]));
                Assert.Equal(tl.getLongitude(), p0[0], 7);
                Assert.Equal(tl.getLatitude(), p0[1], 7);
                Assert.Equal(tr.getLongitude(), p1[0], 7);
                Assert.Equal(tr.getLatitude(), p1[1], 7);
                // The returned origin is the image's upper left corner: north-west of the centre.
                double[] centre = iface.UTMtoWGS84Array(0, 0);
                Assert.True(p0[1] > centre[1] && p0[0] < centre[0]);
            }
            finally
            {
                File.Delete(file);
                iface.CE_DeInitGE();
            }
        }

        /// <summary>
        /// Shows a form, blue unless another background is given, with a red panel on its right
        /// half, at (100, 100) on the screen, and captures it with CE_TakeScreenShot; returns the
        /// pixels at the left and right halves' top outer corners (away from the watermark's diagonal).
        /// </summary>
        private static Color[] ShootScene(int colorConv, int changeBackground, int transparent, Color newBack, Color? back = null)
        {
            // Default background colour; it is also passed to the capture as the background to
            // look for.
            Color blue = back ?? Color.FromArgb(10, 120, 200);
            using (var scene = new Form
            {
                BackColor = blue, FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual,
                Location = new Point(100, 100), Size = new Size(200, 150), TopMost = true, ShowInTaskbar = false
            })
            {
                scene.Controls.Add(new Panel { BackColor = Color.FromArgb(200, 50, 50), Location = new Point(100, 0), Size = new Size(100, 150) });
                scene.Show();
                // Pumps messages for about 200 ms so the form and panel are painted before the
                // screen is read.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                string file = Tmp("globe_shot.png");
                try
                {
                    // The rectangle (100, 100) to (300, 250) is exactly the form's 200 by 150
                    // pixels; then come the old background RGB, the new background RGB, the
                    // transparency flag, the colour mode and the background-change flag.
                    new Interface().CE_TakeScreenShot(100, 100, 300, 250, blue.R, blue.G, blue.B,
                        newBack.R, newBack.G, newBack.B, transparent, colorConv, changeBackground, "PNG", file);
                    using (var b = new Bitmap(file))
                    {
                        Assert.Equal(new Size(200, 150), b.Size);
                        // (2, 140) falls in the left half and (197, 2) in the red right half, both
                        // near the outer edge.
                        return new[] { b.GetPixel(2, 140), b.GetPixel(197, 2) };
                    }
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void TakeScreenShot_WritesImageInEachColourMode()
        {
            // None: only the background changes, to the new colour.
            Color[] none = ShootScene(0, 1, 0, Color.FromArgb(0, 255, 0));
            // Colour mode 0 with background change on: the blue background becomes the new green
            // and the panel is untouched.
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), none[0].ToArgb());
            Assert.Equal(Color.FromArgb(200, 50, 50).ToArgb(), none[1].ToArgb());

            // Black and white: background forced white, everything else black.
            Color[] bw = ShootScene(1, 0, 0, Color.FromArgb(0, 255, 0));
            Assert.Equal(Color.White.ToArgb(), bw[0].ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bw[1].ToArgb());

            // Grayscale with a kept background: the panel becomes 0.11 B + 0.59 G + 0.3 R = 95.
            Color[] gray = ShootScene(2, 0, 0, Color.FromArgb(0, 255, 0));
            Assert.Equal(Color.FromArgb(10, 120, 200).ToArgb(), gray[0].ToArgb());
            // 0.11 × 50 + 0.59 × 50 + 0.3 × 200 = 5.5 + 29.5 + 60 = 95.
            Assert.Equal(Color.FromArgb(95, 95, 95).ToArgb(), gray[1].ToArgb());

            // Grayscale on a black background: the background is turned white.
            Color[] grayOnBlack = ShootScene(2, 0, 0, Color.FromArgb(0, 255, 0), Color.Black);
            // The black given here is also passed as the background colour, so the capture
            // recognises it.
            Assert.Equal(Color.White.ToArgb(), grayOnBlack[0].ToArgb());
        }

        [Fact]
        public void TakeScreenShot_NewBackgroundIsMadeTransparent_PixelsOfTheNewColourAreInverted()
        {
            // Transparency and background change on: the background pixel's alpha is 0 while the
            // panel stays opaque at 255.
            Color[] t = ShootScene(0, 1, 1, Color.FromArgb(0, 255, 0));
            Assert.Equal(0, t[0].A);
            Assert.Equal(255, t[1].A);

            // The panel already has the new background colour, so it is inverted to keep it apart.
            Color[] inv = ShootScene(0, 1, 0, Color.FromArgb(200, 50, 50));
            Assert.Equal(Color.FromArgb(200, 50, 50).ToArgb(), inv[0].ToArgb());
            // Each channel of the panel is inverted, 255 - 200 = 55 and 255 - 50 = 205, so it no
            // longer matches the new background, which takes the colour the panel had.
            Assert.Equal(Color.FromArgb(55, 205, 205).ToArgb(), inv[1].ToArgb());
        }

        private static XmlNamespaceManager Ns(XmlDocument doc)
        {
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("k", "http://www.opengis.net/kml/2.2");
            return ns;
        }

        /// <summary>
        /// Splits one "lon,lat" or "lon,lat,alt" tuple with the invariant culture, since KML
        /// numbers use a decimal point.
        /// </summary>
        private static double[] LonLat(string tuple) =>
            tuple.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>Builds the sample document through the CE_ KML calls and reads it back.</summary>
        private static XmlDocument WriteSampleKml(Interface iface)
        {
            iface.CE_InitKmlDoc("Site", "Site survey");
            // Colour arguments go red, green, blue, alpha, as the aabbggrr text checked in
            // KmlStyles shows.
            iface.CE_AddNewKmlGEStyle("road", 0x11, 0x22, 0x33, 0x44, 3.5);
            iface.CE_AddNewKmlPolygonGEStyle("plot", 255, 0, 0, 255, 2, 0, 0, 255, 128, 1, 0);
            // Icon colour, icon scale, label colour, label scale and icon link.
            iface.CE_AddNewKmlPointGEStyle("well", 1, 2, 3, 255, 1.5, 10, 20, 30, 64, 0.8, "http://example.com/pin.png");
            iface.CE_DrawKmlLineGE(new double[] { 0, 0, 100, 50 }, "Road", "road");
            // The ring's last vertex repeats its first, so the four points are written as given.
            iface.CE_DrawKmlPolygonGE(new double[] { 0, 0, 100, 0, 100, 100, 0, 0 }, "Plot", "plot");
            iface.CE_DrawKmlPointGE(new double[] { 10, 20 }, "Well", "Deep well", "well");
            // Image link, name, description, then north, south, east and west in degrees; 128 and
            // 15 show up as the overlay's colour alpha and its rotation.
            iface.CE_DrawKmlImageGE("/data/photo.png", "Photo", "Aerial", 36.2, 36.1, -2.9, -3.0, 128, 15);
            // The LookAt is centred on drawing point (10, 20), with its range taken from the 1000
            // by 500 area.
            iface.CE_SetKmlView(10, 20, 1000, 500);

            string file = Tmp("globe_doc.kml");
            try
            {
                iface.CE_WriteKmlFile(file);
                var doc = new XmlDocument();
                doc.Load(file);
                return doc;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void KmlCalls_WriteDocumentWithPlacemarksOverlayAndLookAt()
        {
            Interface iface = NewGlobe();
            XmlDocument doc = WriteSampleKml(iface);
            XmlNamespaceManager ns = Ns(doc);
            XmlNode d = doc.SelectSingleNode("/k:kml/k:Document", ns);

            Assert.Equal("Site", d.SelectSingleNode("k:name", ns).InnerText);
            Assert.Equal("Site survey", d.SelectSingleNode("k:description", ns).InnerText);

            // Two vertices, each written as longitude and latitude only.
            string[] line = d.SelectSingleNode("k:Placemark[k:name='Road']/k:LineString/k:coordinates", ns).InnerText.Split(' ');
            double[] v1 = LonLat(line[1]);
            double[] e1 = iface.UTMtoWGS84Array(100, 50);
            Assert.Equal(2, line.Length);
            Assert.Equal(2, v1.Length);
            Assert.Equal(e1[0], v1[0], 9);
            Assert.Equal(e1[1], v1[1], 9);
            Assert.Equal("1", d.SelectSingleNode("k:Placemark[k:name='Road']/k:LineString/k:tessellate", ns).InnerText);

            string[] ring = d.SelectSingleNode("k:Placemark[k:name='Plot']/k:Polygon/k:outerBoundaryIs/k:LinearRing/k:coordinates", ns).InnerText.Split(' ');
            double[] r2 = LonLat(ring[2]);
            double[] e2 = iface.UTMtoWGS84Array(100, 100);
            Assert.Equal(4, ring.Length);
            Assert.Equal(e2[0], r2[0], 9);
            Assert.Equal(e2[1], r2[1], 9);
            // Polygon vertices carry a third value, altitude 0.
            Assert.Equal(0, r2[2]);

            XmlNode well = d.SelectSingleNode("k:Placemark[k:name='Well']", ns);
            double[] p = LonLat(well.SelectSingleNode("k:Point/k:coordinates", ns).InnerText);
            double[] e3 = iface.UTMtoWGS84Array(10, 20);
            Assert.Equal("Deep well", well.SelectSingleNode("k:description", ns).InnerText);
            Assert.Equal(e3[0], p[0], 9);
            Assert.Equal(e3[1], p[1], 9);

            XmlNode ov = d.SelectSingleNode("k:GroundOverlay", ns);
            Assert.Equal("Photo", ov.SelectSingleNode("k:name", ns).InnerText);
            Assert.Equal("Aerial", ov.SelectSingleNode("k:description", ns).InnerText);
            // 128 is 0x80, the alpha in front of white.
            Assert.Equal("80ffffff", ov.SelectSingleNode("k:color", ns).InnerText);
            Assert.Equal("/data/photo.png", ov.SelectSingleNode("k:Icon/k:href", ns).InnerText);
            // The box values appear as given, with -3.0 written in its shortest form "-3".
            Assert.Equal(new[] { "36.2", "36.1", "-2.9", "-3", "15" },
                new[] { "north", "south", "east", "west", "rotation" }.Select(n => ov.SelectSingleNode("k:LatLonBox/k:" + n, ns).InnerText));

            XmlNode look = d.SelectSingleNode("k:LookAt", ns);
            Assert.Equal(e3[1], double.Parse(look.SelectSingleNode("k:latitude", ns).InnerText, CultureInfo.InvariantCulture), 9);
            Assert.Equal(e3[0], double.Parse(look.SelectSingleNode("k:longitude", ns).InnerText, CultureInfo.InvariantCulture), 9);
            // Range follows the camera altitude rule: 1000 × 2 × 1.15 = 2300.
            Assert.Equal(1000 * Scale * 1.15, double.Parse(look.SelectSingleNode("k:range", ns).InnerText, CultureInfo.InvariantCulture), 6);
            iface.CE_DeInitGE();
        }

        [Fact]
        public void KmlStyles_ColoursAreAabbggrr_PlacemarksReferToTheirStyle()
        {
            Interface iface = NewGlobe();
            XmlDocument doc = WriteSampleKml(iface);
            XmlNamespaceManager ns = Ns(doc);
            XmlNode d = doc.SelectSingleNode("/k:kml/k:Document", ns);
            Func<string, string> at = path => d.SelectSingleNode(path, ns).InnerText;

            // Input 0x11, 0x22, 0x33, 0x44 comes out reversed as 44 33 22 11: alpha, blue, green,
            // red.
            Assert.Equal("44332211", at("k:Style[@id='road']/k:LineStyle/k:color"));
            Assert.Equal("3.5", at("k:Style[@id='road']/k:LineStyle/k:width"));

            Assert.Equal("ff0000ff", at("k:Style[@id='plot']/k:LineStyle/k:color"));
            // Fill (0, 0, 255, 128) gives 80 ff 00 00: alpha 128 = 0x80, then blue 255.
            Assert.Equal("80ff0000", at("k:Style[@id='plot']/k:PolyStyle/k:color"));
            Assert.Equal("1", at("k:Style[@id='plot']/k:PolyStyle/k:fill"));
            Assert.Equal("0", at("k:Style[@id='plot']/k:PolyStyle/k:outline"));

            Assert.Equal("ff030201", at("k:Style[@id='well']/k:IconStyle/k:color"));
            Assert.Equal("1.5", at("k:Style[@id='well']/k:IconStyle/k:scale"));
            Assert.Equal("http://example.com/pin.png", at("k:Style[@id='well']/k:IconStyle/k:Icon/k:href"));
            // Label colour (10, 20, 30, 64) gives 40 1e 14 0a.
            Assert.Equal("401e140a", at("k:Style[@id='well']/k:LabelStyle/k:color"));
            Assert.Equal("0.8", at("k:Style[@id='well']/k:LabelStyle/k:scale"));

            // Every styleUrl must be "#" plus the id of a Style in the same Document.
            foreach (XmlNode pm in d.SelectNodes("k:Placemark", ns))
            {
                string url = pm.SelectSingleNode("k:styleUrl", ns).InnerText;
                Assert.StartsWith("#", url);
                Assert.NotNull(d.SelectSingleNode("k:Style[@id='" + url.Substring(1) + "']", ns));
            }
            iface.CE_DeInitGE();
        }

        [Fact]
        public void DefaultKmlFileName_ReadsProKeyThenPlusKey_EmptyWithoutEither()
        {
            var iface = new Interface();
            try
            {
                // No key under either name yet, so the result is empty.
                Assert.Equal("", iface.CE_GetDefaultGEKmlFileName());

                using (RegistryKey plus = Registry.CurrentUser.CreateSubKey("Software\\Google\\Google Earth Plus"))
                {
                    plus.SetValue("KMLPath", "C:\\plus");
                }
                // The file name is KMLPath joined with myplaces.kml.
                Assert.Equal("C:\\plus\\myplaces.kml", iface.CE_GetDefaultGEKmlFileName());

                using (RegistryKey pro = Registry.CurrentUser.CreateSubKey("Software\\Google\\Google Earth Pro"))
                {
                    pro.SetValue("KMLPath", "C:\\pro");
                }
                // Once both keys exist the Pro key's path wins.
                Assert.Equal("C:\\pro\\myplaces.kml", iface.CE_GetDefaultGEKmlFileName());
            }
            finally
            {
                // The false argument lets a missing key pass without an exception.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Google\\Google Earth Pro", false);
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Google\\Google Earth Plus", false);
            }
        }

        [Fact]
        public void StartGEApp_StartsTheInstalledProgramWithTheKmlFile()
        {
            string dir = Tmp("globe_ge_install");
            string exe = Path.Combine(dir, "googleearth.exe");
            string args = Path.Combine(dir, "args.txt");
            Directory.CreateDirectory(dir);
            // Writes a shell script under the program file name the launcher looks for; it writes
            // its arguments to args.txt so the test can see what was passed.
            File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > " + args + "\n");
            // The script must be executable for the process start to run it.
            System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
            try
            {
                using (RegistryKey pro = Registry.CurrentUser.CreateSubKey("Software\\Google\\Google Earth Pro"))
                {
                    // Only InstallLocation is set; the launcher must find the program file in that
                    // folder.
                    pro.SetValue("InstallLocation", dir);
                }

                new Interface().CE_StartGEApp("/data/site.kml");

                // Polls up to 100 × 50 ms = 5 s for the script's output.
                for (int i = 0; i < 100 && !File.Exists(args); i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                // Trim drops the newline echo adds.
                Assert.Equal("/data/site.kml", File.ReadAllText(args).Trim());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Google\\Google Earth Pro", false);
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Google\\Google Earth Plus", false);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CheckGEPluginDLLVersion_PluginNotRegistered_OffersDownloadAndGivesFalse()
        {
            // Closing the box (not Yes) starts no download. Mono's message box is a MessageBoxForm.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Closes the first visible message box once and stops, so only the one offer is
                // answered.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                timer.Stop();
                box.Close();
            };
            timer.Start();
            // With the plugin not registered the check returns false.
            Assert.False(new Interface().CE_CheckGEPluginDLLVersion());
            timer.Dispose();
        }
    }
}
