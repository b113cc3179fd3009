/*
 * Tests the map dialog that georeferences a drawing, and the Interface calls around it. Clicking a
 * place and accepting must give an origin, rotation, scale and EPSG code that bring the drawing's
 * insertion point to the clicked spot. Map images of the placed polylines must come back with
 * their corner, edge and pixel size in drawing units. The constructor deletes AppConfig.cfg and
 * Dispose writes the saved bytes back, so a grid datum exists only when a test writes one with
 * SaveGridDatum. Modal dialogs are answered by callbacks registered with Ui.WhenShown before the
 * call that opens them. Message boxes are caught by a polling timer that records their text and
 * closes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>
    /// The map georeference session, the map image of the placed drawing, and the
    /// georeference-objects and grab-image dialogs. Each test starts without AppConfig.cfg and
    /// puts the file back as it was afterwards.
    /// </summary>
    public class MapTests : IDisposable
    {
        /// <summary>
        /// Square holds the four corners of a 100 by 100 square as x,y pairs, and Line holds two
        /// points.
        /// </summary>
        private static readonly double[] Square = { 0, 0, 100, 0, 100, 100, 0, 100 };
        private static readonly double[] Line = { 0, 0, 50, 50 };
        private readonly string _cfg = Path.Combine(Ui.AppPath, "AppConfig.cfg");
        /// <summary>
        /// Bytes of the config file found at construction, or null when there was none; Dispose
        /// writes them back.
        /// </summary>
        private readonly byte[] _savedCfg;
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// Set only by DismissMessageBoxes, so it stays null in tests that never call it, and
        /// Dispose checks for that.
        /// </summary>
        private Timer _dismiss;

        public MapTests()
        {
            _savedCfg = File.Exists(_cfg) ? File.ReadAllBytes(_cfg) : null;
            // File.Delete does nothing when the file is absent, so a missing config needs no check
            // here.
            File.Delete(_cfg);
        }

        public void Dispose()
        {
            if (_dismiss != null)
            {
                _dismiss.Dispose();
            }
            // The test's own config is removed first, so that when nothing was saved no file is
            // left behind.
            File.Delete(_cfg);
            if (_savedCfg != null)
            {
                File.WriteAllBytes(_cfg, _savedCfg);
            }
        }

        private void SaveGridDatum(int epsg)
        {
            // Writes the EPSG code under GridDatum; 32630 is WGS 84 / UTM zone 30N, the grid every
            // test here uses.
            new AMS.Profile.Xml(_cfg).SetValue("GridDatum", "EPSG", epsg);
        }

        /// <summary>Closes every message box that opens from now on, keeping its text.</summary>
        private void DismissMessageBoxes()
        {
            // Ticks every 50 ms on the UI thread, so a box opened inside a modal loop is caught
            // while that loop pumps messages.
            _dismiss = new Timer { Interval = 50 };
            _dismiss.Tick += (s, e) =>
            {
                // The matches are copied with ToList before any Close, because closing a form
                // changes Application.OpenForms while it is being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>()
                         .Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // Mono's message box draws its text, kept in the field msgbox_text.
                    _messages.Add((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            _dismiss.Start();
        }

        /// <summary>Left click on the map at (x, y), pressed first as a real click is; returns the point clicked.</summary>
        private static PointLatLng ClickMap(frmGeoRefDWG form, int x, int y)
        {
            // Fixing the centre and zoom makes pixel (x, y) a known place, so the returned point
            // matches what the form reads from the same click.
            GMapControl map = Ui.Field<GMapControl>(form, "gMap");
            map.Position = new PointLatLng(40.4, -3.7);
            map.Zoom = 15;
            var click = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Ui.Call(map, "OnMouseDown", click);
            Ui.Call(form, "gMap_MouseClick", map, click);
            // Converted after the click with the same view, so the caller gets the location the
            // form should have stored.
            return map.FromLocalToLatLng(x, y);
        }

        /// <summary>Registers the map dialog's part: click at (120, 90) and Accept.</summary>
        private static void PlaceOnMapWhenShown(Action<frmGeoRefDWG, PointLatLng> clicked)
        {
            Ui.WhenShown<frmGeoRefDWG>(f =>
            {
                // The caller's callback sees the form and the clicked point before Accept closes
                // the dialog.
                clicked(f, ClickMap(f, 120, 90));
                Ui.Call(f, "btnAccept_Click");
            });
        }

        [Fact]
        public void MapSession_ClickAndAccept_CarryInsertionPointToClickedPlace()
        {
            SaveGridDatum(32630);
            Interface iface = new Interface();
            // Each call reports 1 on success; the square, the line, insertion point (10, 20) and
            // scale 1 are all given before the form is shown.
            Assert.Equal(1, iface.CE_SetGeoRefDWGFrm(-1));
            Assert.Equal(1, iface.CE_AddGeoRefDWGPol(1, Square));
            Assert.Equal(1, iface.CE_AddGeoRefDWGPol(5, Line));
            Assert.Equal(1, iface.CE_GeoRefDWGPolInsPt(10, 20));
            Assert.Equal(1, iface.CE_SetGeoRefDWGScale(1));
            Assert.Equal(1, iface.CE_SetProviderImageMode(1, 0));
            PointLatLng clicked = new PointLatLng();
            bool mapFocused = false;
            // Registered before CE_ShowGeoRefDWGfrm because that call blocks until the dialog
            // closes.
            PlaceOnMapWhenShown((f, p) =>
            {
                clicked = p;
                mapFocused = Ui.Field<GMapControl>(f, "gMap").Focused;
            });

            Assert.Equal(1, iface.CE_ShowGeoRefDWGfrm());
            Assert.True(mapFocused); // the mouse wheel zooms the control that has the focus

            // The returned parameters are fed back, so CE_UTMtoWGS84 converts drawing point (10,
            // 20) with them; the result must land on the clicked place to six decimals.
            double[] geoparams = iface.CE_GetGeoRefDWGparams();
            Assert.Equal(1, iface.CE_SetGeoRefParams(geoparams));
            // The result is "lat, lon" written in the current culture, hence the split on ", " and
            // the culture-aware parse.
            double[] latLon = iface.CE_UTMtoWGS84(10, 20).Split(new[] { ", " }, StringSplitOptions.None)
                                   .Select(v => double.Parse(v, CultureInfo.CurrentCulture)).ToArray();
            Assert.Equal(clicked.Lat, latLon[0], 6);
            Assert.Equal(clicked.Lng, latLon[1], 6);
            Assert.Equal(1, iface.CE_CloseGeoRefDWGFrm());
        }

        [Fact]
        public void Accept_ComputesOriginSoThatScaledRotatedInsertionPointLandsOnClick()
        {
            SaveGridDatum(32630);
            frmGeoRefDWG form = new frmGeoRefDWG();
            form.AddPolygon(1, Square);
            form.SetInsertionPoint(10, 20);
            form.ScaleObj = 0.3048;
            // 30 degrees typed in the box must come back as pi/6 radians in GeoRefParams[2].
            Ui.Field<NumericTextBox>(form, "ntxbRotation").DoubleValue = 30;
            PointLatLng clicked = ClickMap(form, 200, 150);

            Ui.Call(form, "btnAccept_Click");

            double[] p = form.GeoRefParams;
            Interface grid = new Interface();
            // With zero origin and rotation and a scale of 1, WGS84toUTM becomes a plain
            // conversion to zone 30N grid coordinates.
            grid.CE_SetGeoRefParams(new double[] { 0, 0, 0, 1, 32630 });
            double gx = 0, gy = 0;
            grid.WGS84toUTM(clicked.Lng, clicked.Lat, ref gx, ref gy);
            double theta = Math.PI / 6;
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new double[] { theta, 0.3048, 32630 }, p.Skip(2).ToArray(), new Near(1e-9));
            // Worked example: cos 30° = 0.8660 and sin 30° = 0.5 turn (10, 20) into (-1.34,
            // 22.32), and scale 0.3048 makes that (-0.408, 6.803). The origin must therefore be
            // the clicked grid point minus that offset, to four decimals.
            Assert.Equal(gx, p[0] + 0.3048 * (Math.Cos(theta) * 10 - Math.Sin(theta) * 20), 4);
            Assert.Equal(gy, p[1] + 0.3048 * (Math.Sin(theta) * 10 + Math.Cos(theta) * 20), 4);
        }

        [Fact]
        public void Accept_IsRefusedWithoutCoordinateSystemOrPlacedPoint()
        {
            DismissMessageBoxes();
            // No datum is saved yet, so this form has a placed point but no coordinate system, and
            // its Accept gives the first message.
            frmGeoRefDWG noGrid = new frmGeoRefDWG();
            noGrid.AddPolygon(1, Square);
            ClickMap(noGrid, 100, 100);
            Ui.Call(noGrid, "btnAccept_Click");

            // With a datum saved and no click made, the second form lacks only the insertion
            // point.
            SaveGridDatum(32630);
            frmGeoRefDWG noPoint = new frmGeoRefDWG();
            noPoint.AddPolygon(1, Square);
            Ui.Call(noPoint, "btnAccept_Click");

            // There must be exactly one message per refused Accept, in the order the forms were
            // tried.
            Assert.Equal(2, _messages.Count);
            Assert.Contains("coordinate system", _messages[0]);
            Assert.Contains("insertion point", _messages[1]);
            Assert.True(noGrid.DialogResult != DialogResult.OK && noGrid.GeoRefParams == null);
            Assert.True(noPoint.DialogResult != DialogResult.OK && noPoint.GeoRefParams == null);
        }

        [Fact]
        public void AddPolygon_KeepsOnlyPolylinesOfTwoPointsOrMore()
        {
            Interface iface = new Interface();
            iface.CE_SetGeoRefDWGFrm(-1);

            // Coordinates are x,y pairs, so {5, 5} is a single point and is rejected with 0.
            Assert.Equal(0, iface.CE_AddGeoRefDWGPol(1, new double[] { 5, 5 }));
            Assert.Equal(1, iface.CE_AddGeoRefDWGPol(1, new double[] { 5, 5, 6, 6 }));
        }

        [Fact]
        public void PolygonImage_ThroughInterface_SavesTilesUnderPlacedPolylines()
        {
            string file = Path.Combine(Ui.AppPath, "maptest_image.bmp");
            Interface iface = new Interface();
            iface.CE_SetGeoRefDWGFrm(-1);
            iface.CE_AddGeoRefDWGPol(1, Square);
            iface.CE_GeoRefDWGPolInsPt(0, 0);
            Assert.Equal(1, iface.CE_LoadGeoRefDWGFrm());
            // Before any georeference is set, the image call returns null.
            Assert.Null(iface.CE_GetPolygonImage(17, file, 1, "BMP", 10));

            // Origin (440000, 4470000) in zone 30N, with no rotation and scale 1.
            Assert.Equal(1, iface.CE_ShowGeoRefObjs(new double[] { 440000, 4470000, 0, 1, 32630 }, 1));
            double[] r = iface.CE_GetPolygonImage(17, file, 1, "BMP", 10);

            try
            {
                using (Bitmap b = new Bitmap(file))
                {
                    // r[4] and r[5] are the saved bitmap's width and height in pixels.
                    Assert.Equal(new double[] { b.Width, b.Height }, new[] { r[4], r[5] });
                    // Every pixel has equal red, green and blue channels, so the saved image is
                    // grey.
                    Assert.All(Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width)),
                               c => Assert.True(c.R == c.G && c.G == c.B));
                }
                // 10 % of the 100 x 100 square on each side: the image starts near (-10, -10)
                // and its bottom edge runs about 120 units along the drawing's x axis (within a
                // few 0.9 m pixels and the grid's 0.45 degree turn from north).
                Assert.Equal(new double[] { -10, -10, 120 }, r.Take(3).ToArray(), new Near(3));
                // r[3] is the image's turn against the drawing; with zero rotation it stays within
                // 0.02 radians of 0.
                Assert.Equal(0, r[3], 0.02);
                Assert.Equal(1, iface.CE_CloseGeoRefDWGFrm());
            }
            finally
            {
                // Runs even when an assertion fails, so the image never stays in the application
                // folder.
                File.Delete(file);
            }
        }

        [Fact]
        public void PolygonImage_ReturnsCornerAndEdgeInDrawingUnitsAndGrowsByMargin()
        {
            string file = Path.Combine(Ui.AppPath, "maptest_image.jpeg");
            frmGeoRefDWG form = new frmGeoRefDWG();
            form.AddPolygon(1, Square);
            form.SetInsertionPoint(0, 0);
            // Scale 2 and 30 degrees: the square covers grid x -100..173.2 and y 0..273.2 from
            // the origin, whose bottom-left corner (-100, 0) is (-43.3, 25) in the drawing.
            form.ShowGeoRefPolygons(new double[] { 440000, 4470000, Math.PI / 6, 2, 32630 }, false);

            try
            {
                // A margin of 0 gives the tight box around the square.
                double[] r = form.GetPolygonImage(17, file, 0, "JPEG", 0);
                // A margin of 50 adds half the size on each side, so the box is 100 + 50 + 50 =
                // 200 percent of the tight one.
                double[] wide = form.GetPolygonImage(17, file, 0, "JPEG", 50);

                // The edge of 136.6 is the grid width of 273.2 divided by scale 2.
                Assert.Equal(new double[] { -43.3, 25, 136.6 }, r.Take(3).ToArray(), new Near(2.5));
                // The image is turned by minus the drawing's 30-degree rotation.
                Assert.Equal(-Math.PI / 6, r[3], 0.02);
                // Doubling the box doubles the edge length and, at the same zoom 17, the pixel
                // width and height.
                Assert.Equal(new[] { 2 * r[2], 2 * r[4], 2 * r[5] }, new[] { wide[2], wide[4], wide[5] }, new Near(3));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void GeoRefObjsDialog_RefusesAcceptUntilGeolocated_ThenReturnsParameters()
        {
            SaveGridDatum(32630);
            DismissMessageBoxes();
            Interface iface = new Interface();
            iface.CE_SetGeoRefDWGFrm(-1);
            iface.CE_AddGeoRefDWGPol(3, Square);
            iface.CE_GeoRefDWGPolInsPt(0, 0);
            bool stayedOpen = false;
            Ui.WhenShown<frmGeoRefDwgObjs>(f =>
            {
                // Accept before geolocating must be refused: one message, and the dialog stays
                // visible with no result.
                Ui.Call(f, "btnAccept_Click");
                stayedOpen = f.Visible && f.DialogResult == DialogResult.None;
                // The map dialog's handler is registered before the button that opens it, since
                // that click blocks until the map dialog closes.
                PlaceOnMapWhenShown((f, p) => { });
                Ui.Call(f, "btnGeolocateObjs_Click");
                Ui.Call(f, "btnAccept_Click");
            });

            double[] geoparams = iface.CE_ShowGeoRefObjsFrm(-1);

            Assert.True(stayedOpen);
            Assert.Single(_messages);
            // The dialog returns the same parameters that the geolocation stored in the session.
            Assert.Equal(iface.CE_GetGeoRefDWGparams(), geoparams);
            Assert.Equal(32630, geoparams[4]);
        }

        [Fact]
        public void GrabGeoImage_RefusesAcceptUntilGeolocated_ThenReturnsOptions()
        {
            SaveGridDatum(32630);
            DismissMessageBoxes();
            Interface iface = new Interface();
            iface.CE_SetGeoRefDWGFrm(-1);
            iface.CE_AddGeoRefDWGPol(3, Square);
            iface.CE_GeoRefDWGPolInsPt(0, 0);
            bool stayedOpen = false;
            double[] kept = null;
            Ui.WhenShown<frmGrabMapImage>(f =>
            {
                Ui.Call(f, "btnAccept_Click");
                stayedOpen = f.Visible && f.DialogResult == DialogResult.None;
                // As above, the map dialog's part is registered before the geolocate button opens
                // it.
                PlaceOnMapWhenShown((f, p) => { });
                Ui.Call(f, "btnGeolocatePoly_Click");
                // Taken right after geolocating, to compare with the session's parameters.
                kept = f.Geoparams;
                CultureInfo culture = CultureInfo.CurrentCulture;
                // German culture makes the comma the decimal separator, so "2,5" reads as 2.5; the
                // options must still show 2.5 with a dot.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Ui.Field<NumericTextBox>(f, "ntxbMaxSegLength").Text = "2,5";
                Ui.Call(f, "btnAccept_Click");
                // Restored inside the callback so that later code runs under the original culture.
                CultureInfo.CurrentCulture = culture;
            });

            string options = iface.CE_GrabGeoImage(-1);

            Assert.True(stayedOpen);
            Assert.Single(_messages);
            // The fixed head and tail of the options string surround the part that varies.
            Assert.StartsWith("(\"\" 1 0 \"JPEG\" 5 ", options);
            Assert.EndsWith(" 2.5 15 0)", options);
            Assert.Equal(iface.CE_GetGeoRefDWGparams(), kept);
        }

        /// <summary>Compares doubles within a tolerance.</summary>
        private class Near : IEqualityComparer<double>
        {
            private readonly double _tolerance;

            public Near(double tolerance)
            {
                _tolerance = tolerance;
            }

            public bool Equals(double a, double b)
            {
                // Equal within the tolerance, inclusive, in either order.
                return Math.Abs(a - b) <= _tolerance;
            }

            public int GetHashCode(double d)
            {
                // A constant hash is used because hashing must not separate values that Equals
                // treats as near, and near values have no common exact hash.
                return 0;
            }
        }
    }
}
