/*
 * Checks georeferencing end to end: a drawing point maps to grid coordinates as origin plus scale
 * times the point rotated by the rotation angle, and the grid point goes on to latitude and
 * longitude through the EPSG code. The five parameters travel in the order origin x, origin y,
 * rotation in radians, scale, EPSG code, whether set with CE_SetGeoRefParams, returned by a dialog
 * as an array or Lisp text, or stored in a .dgw file. Dialog tests queue their clicks with
 * Ui.WhenShown before the call that opens the form. Dialogs that need a coordinate system read the
 * GridDatum section of AppConfig.cfg, which SaveGridDatum writes and each test starts without.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>
    /// Coordinate systems and georeference parameters: conversions through Interface,
    /// the edit-parameters, coordinate-system and two-point dialogs, the grid picker's filters
    /// and search over the grid data, and the .dgw file. AppConfig.cfg beside the dll is put back
    /// as it was after each test.
    /// </summary>
    public class GeoRefTests : IDisposable
    {
        /// <summary>
        /// Fixed culture for reading the Lisp text, whose numbers are parsed with a decimal point
        /// whatever the current culture, unlike LatLon.
        /// </summary>
        private static readonly CultureInfo EnUS = CultureInfo.GetCultureInfo("en-US");
        private readonly string _cfg = Path.Combine(Ui.AppPath, "AppConfig.cfg");
        /// <summary>
        /// The config file's bytes as they were before the test, or null when there was none;
        /// Dispose writes them back.
        /// </summary>
        private readonly byte[] _savedCfg;

        public GeoRefTests()
        {
            // xUnit builds a new instance for each test, so every test starts with no
            // AppConfig.cfg and therefore no saved coordinate system.
            _savedCfg = File.Exists(_cfg) ? File.ReadAllBytes(_cfg) : null;
            File.Delete(_cfg);
        }

        public void Dispose()
        {
            File.Delete(_cfg);
            // Deleting first means a file a test wrote does not survive when there was none
            // before.
            if (_savedCfg != null) File.WriteAllBytes(_cfg, _savedCfg);
        }

        /// <summary>CE_UTMtoWGS84's "lat, lon" text as numbers.</summary>
        private static double[] LatLon(string text) =>
            text.Split(new[] { ", " }, StringSplitOptions.None).Select(s => double.Parse(s, CultureInfo.CurrentCulture)).ToArray();

        /// <summary>
        /// Turns Lisp text such as "(440000 4470000 0.3 2 25830)" into its numbers by stripping the
        /// outer parentheses and splitting on single spaces.
        /// </summary>
        private static double[] LispNumbers(string lisp) =>
            lisp.Trim('(', ')').Split(' ').Select(s => double.Parse(s, EnUS)).ToArray();

        /// <summary>
        /// Writes the GridDatum section the two-point dialog takes its coordinate system from, as
        /// the EPSG check in TwoPoints_PickedAndTyped shows.
        /// </summary>
        private void SaveGridDatum(int epsg, string grid, string country)
        {
            var profile = new AMS.Profile.Xml(_cfg);
            profile.SetValue("GridDatum", "EPSG", epsg);
            profile.SetValue("GridDatum", "GridName", grid);
            profile.SetValue("GridDatum", "CountryName", country);
        }

        /// <summary>
        /// Clicks Accept, closing the message box it opens; true when one was shown and the form
        /// did not close with OK.
        /// </summary>
        private static bool Refuses(Form form)
        {
            bool shown = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The message box is modal, so btnAccept_Click does not return until it closes;
                // this tick runs inside the box's message loop and closes it. ToList takes a copy
                // because closing a form changes Application.OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown = true;
                    box.Close();
                }
            };
            timer.Start();
            Ui.Call(form, "btnAccept_Click");
            timer.Stop();
            timer.Dispose();
            // A box alone is not enough: the form must also not have been given an OK result.
            return shown && form.DialogResult != DialogResult.OK;
        }

        [Fact]
        public void UTMtoWGS84_GivesLatLon_OnWGS84AndETRS89Grids()
        {
            var ce = new Interface();
            // Identity georeference (origin 0, rotation 0, scale 1) on EPSG 32630, so the drawing
            // point is the grid point itself.
            ce.CE_SetGeoRefParams(new double[] { 0, 0, 0, 1, 32630 });
            double[] wgs = LatLon(ce.CE_UTMtoWGS84(440598, 4472390));
            Assert.Equal(40.4, wgs[0], 4);
            Assert.Equal(-3.7, wgs[1], 4);

            // A grid defined alone converts with no georeference (origin 0, scale 1).
            var fresh = new Interface();
            fresh.CE_DefineUTM(25830);
            double[] etrs = LatLon(fresh.CE_UTMtoWGS84(440598, 4472390));
            // EPSG 25830 gives the same latitude and longitude as 32630 to six decimals at this
            // point.
            Assert.Equal(wgs[0], etrs[0], 6);
            Assert.Equal(wgs[1], etrs[1], 6);
        }

        [Fact]
        public void DWGtoUTM_AndUTMtoDWG_AreInverses_AndAgreeWithUTMtoWGS84()
        {
            var ce = new Interface();
            ce.CE_SetGeoRefParams(new double[] { 440000, 4470000, 0.3, 2, 32630 });
            double[] grid = ce.CE_DWGtoUTM(100, 200);
            // origin + 2 * R(0.3) * (100, 200)
            Assert.Equal(440000 + 2 * (100 * Math.Cos(0.3) - 200 * Math.Sin(0.3)), grid[0], 6);
            Assert.Equal(4470000 + 2 * (100 * Math.Sin(0.3) + 200 * Math.Cos(0.3)), grid[1], 6);

            // CE_UTMtoDWG undoes the shift, rotation and scaling, bringing back the drawing point
            // to six decimals.
            double[] back = ce.CE_UTMtoDWG(grid[0], grid[1]);
            Assert.Equal(100, back[0], 6);
            Assert.Equal(200, back[1], 6);

            // CE_UTMtoWGS84 takes drawing coordinates and applies the georeference first: (100,
            // 200) under these parameters must give the same text as the grid point under the
            // identity.
            string latLon = ce.CE_UTMtoWGS84(100, 200);
            ce.CE_SetGeoRefParams(new double[] { 0, 0, 0, 1, 32630 });
            Assert.Equal(ce.CE_UTMtoWGS84(grid[0], grid[1]), latLon);
        }

        [Fact]
        public void Conversion_BeforeAnyCoordinateSystem_IsRefused()
        {
            // The grid parameters are static and so shared by every Interface; clearing them
            // leaves a new instance with no coordinate system.
            Interface.m_gpsGridParameters = null;
            var ex = Assert.Throws<Exception>(() => new Interface().CE_UTMtoWGS84(440598, 4472390));
            Assert.Equal("Coordinate system not defined.", ex.Message);
        }

        [Fact]
        public void PMinMaxUTMCoords_WidensTheBoxToItsZone()
        {
            var ce = new Interface();
            ce.CE_SetGeoRefParams(new double[] { 0, 0, 0, 1, 32630 });
            // Both the arguments and the result read as min x, min y, max x, max y, as the
            // unchanged box in the second case shows.
            double[] box = ce.CE_PMinMaxUTMCoords(440000, 4470000, 441000, 4471000);
            // Zone 30 runs from 6 W to 0, 3 degrees either side of the central meridian, which
            // lies on easting 500000; at 40.4 N 3 degrees are about 254 km (the two corners differ
            // a little in latitude, hence the tolerance).
            Assert.InRange(box[0], 240000, 250000);
            // The widened min and max x lie on either side of 500000 at the same distance, so
            // their sum is close to 1000000.
            Assert.InRange(box[0] + box[2], 999900, 1000100);
            Assert.InRange(box[1], 4470000, 4480000);
            Assert.InRange(box[3], 4471000, 4481000);

            // A grid other than WGS 84 keeps the box as it is.
            ce.CE_SetGeoRefParams(new double[] { 0, 0, 0, 1, 25830 });
            Assert.Equal(new double[] { 440000, 4470000, 441000, 4471000 }, ce.CE_PMinMaxUTMCoords(440000, 4470000, 441000, 4471000));
        }

        [Fact]
        public void EditGeoparamsDialog_ShowsTheGridAndReturnsTheParameters()
        {
            var ce = new Interface();
            // The form is created here and kept in _frmEditGeoparams; the set and get calls work
            // on it before it is ever shown.
            ce.CE_SetEditGeoparamsFrm();
            var form = Ui.Field<frmEditGeoRefParams>(ce, "_frmEditGeoparams");
            double[] values = { 440000, 4470000, 0.25, 2, 25830 };
            Assert.Equal(1, ce.CE_SetEditGeoparamsFrmParams(values));
            Assert.Equal(values, ce.CE_GetEditGeoparamsFrmParams());
            // The label is filled from the grid data for EPSG 25830, country first, then grid
            // name.
            Assert.Equal("Europe, ETRS89 / UTM zone 30N", Ui.Field<Label>(form, "lblEPSGDesc").Text);

            Ui.WhenShown<frmEditGeoRefParams>(f => Ui.Call(f, "btnAccept_Click"));
            // Accept with nothing changed returns the values that were set.
            Assert.Equal(values, ce.CE_ShowEditGeoparamsFrm(-1));
        }

        [Fact]
        public void CoordinateDialog_TakesTheZoneFromALongitude()
        {
            Ui.WhenShown<frmGeoRefDWGCoord>(f =>
            {
                Ui.WhenShown<frmUTMZoneCalc>(z =>
                {
                    Ui.Field<TextBox>(z, "ntxbLongitude").Text = (-3.7).ToString(CultureInfo.CurrentCulture);
                    Ui.Call(z, "btnAccept_Click");
                });
                // The zone calculator is opened from inside the coordinate dialog, so its handler
                // is queued inside the outer one.
                Ui.Call(f, "btnZoneUTMCalc_Click");
                Ui.Call(f, "btnAccept_Click");
            });
            // The expected zones fit floor((lon + 180) / 6) + 1: -3.7 gives floor(29.38) + 1 = 30,
            // hence EPSG 32630.
            Assert.Equal(new double[] { 0, 1, 0, 1, 32630 }, new Interface().CE_ShowGeoRefCoordFrm(-1));
        }

        [Fact]
        public void UTMZoneCalc_RefusesAnEmptyOrOutOfRangeLongitude()
        {
            using (var z = new frmUTMZoneCalc())
            {
                // An empty longitude is refused first and 180 next; -180 is accepted and gives
                // zone 1, which is floor(0 / 6) + 1.
                Assert.True(Refuses(z));
                Ui.Field<TextBox>(z, "ntxbLongitude").Text = "180";
                Assert.True(Refuses(z));
                Ui.Field<TextBox>(z, "ntxbLongitude").Text = "-180";
                Ui.Call(z, "btnAccept_Click");
                Assert.Equal(1, z._utmZone);
            }
        }

        [Fact]
        public void TwoPoints_PickedAndTyped_GiveParametersThatMapBothPoints()
        {
            // The two-point dialog takes its EPSG code from this saved datum, which p[4] confirms
            // below.
            SaveGridDatum(25830, "ETRS89 / UTM zone 30N", "Europe");
            var ce = new Interface();
            Ui.WhenShown<frmGeoRefDwgPts>(f => Ui.Call(f, "btnPickFirstPt_Click"));
            // A pick button ends the dialog with a request for the host to pick a drawing point;
            // the host passes the point back with CE_SetFirstPtCoords and later shows the dialog
            // again.
            Assert.Equal("SelectFirstPt", ce.CE_ShowGeoRefPtsFrm(-1));
            Assert.Equal(1, ce.CE_SetFirstPtCoords(10, 20));
            Ui.WhenShown<frmGeoRefDwgPts>(f => Ui.Call(f, "btnPickSecondPt_Click"));
            Assert.Equal("SelectSecondPt", ce.CE_ShowGeoRefPtsFrm(-1));
            Assert.Equal(1, ce.CE_SetSecondPtCoords(110, -30));

            Ui.WhenShown<frmGeoRefDwgPts>(f =>
            {
                Ui.Field<NumericTextBox>(f, "ntxbFirstX").DoubleValue = 440100;
                Ui.Field<NumericTextBox>(f, "ntxbFirstY").DoubleValue = 4470300;
                Ui.Field<NumericTextBox>(f, "ntxbSecondX").DoubleValue = 440050;
                Ui.Field<NumericTextBox>(f, "ntxbSecondY").DoubleValue = 4470150;
                Ui.Call(f, "btnAccept_Click");
            });
            // Accept returns the five parameters as Lisp text.
            double[] p = LispNumbers(ce.CE_ShowGeoRefPtsFrm(-1));
            Assert.Equal(25830, p[4]);
            // Scale is grid distance over drawing distance: the grid points differ by (-50, -150),
            // length √25000 ≈ 158.11, the drawing points by (100, -50), length √12500 ≈ 111.80,
            // giving √2 ≈ 1.4142.
            Assert.Equal(Math.Sqrt(50 * 50 + 150 * 150) / Math.Sqrt(100 * 100 + 50 * 50), p[3], 9);

            // Rotation and origin are checked by mapping both picked drawing points onto their
            // typed grid points.
            ce.CE_SetGeoRefParams(p);
            double[] first = ce.CE_DWGtoUTM(10, 20);
            double[] second = ce.CE_DWGtoUTM(110, -30);
            Assert.Equal(440100, first[0], 4);
            Assert.Equal(4470300, first[1], 4);
            Assert.Equal(440050, second[0], 4);
            Assert.Equal(4470150, second[1], 4);

            // A second session on the kept form: its pick is not the first session's Accept.
            Ui.WhenShown<frmGeoRefDwgPts>(f => Ui.Call(f, "btnPickFirstPt_Click"));
            Assert.Equal("SelectFirstPt", ce.CE_ShowGeoRefPtsFrm(-1));
            Assert.Equal(1, ce.CE_CloseGeoRefPtsFrm());
        }

        [Fact]
        public void TwoPoints_AcceptRefusesCoincidentPointsOrNoCoordinateSystem()
        {
            using (var f = new frmGeoRefDwgPts())
            {
                // The Y boxes are left untouched, so only the X values decide whether the grid
                // points coincide.
                f.SetFirstPtCoords(10, 20);
                f.SetSecondPtCoords(110, -30);
                Ui.Field<NumericTextBox>(f, "ntxbFirstX").DoubleValue = 440100;
                Ui.Field<NumericTextBox>(f, "ntxbSecondX").DoubleValue = 440050;
                Assert.True(Refuses(f)); // no saved coordinate system
            }

            SaveGridDatum(32630, "WGS 84 / UTM zone 30N", "World");
            using (var f = new frmGeoRefDwgPts())
            {
                f.SetFirstPtCoords(10, 20);
                f.SetSecondPtCoords(10, 20);
                Ui.Field<NumericTextBox>(f, "ntxbFirstX").DoubleValue = 440100;
                Ui.Field<NumericTextBox>(f, "ntxbSecondX").DoubleValue = 440050;
                Assert.True(Refuses(f)); // coincident drawing points

                f.SetSecondPtCoords(110, -30);
                Ui.Field<NumericTextBox>(f, "ntxbSecondX").DoubleValue = 440100;
                // With X now 440100 in both and Y untouched in both, the two grid points are the
                // same.
                Assert.True(Refuses(f)); // coincident grid points
                // No refused Accept wrote parameter text, so LispString stays empty.
                Assert.Equal("", f.LispString);
            }
        }

        [Fact]
        public void GridPicker_FiltersByCountryAndSearch_AndKeepsTheChoice()
        {
            // Constructed with -1 and shown with ShowDialog below; the handler queued next runs
            // once the form is up.
            var picker = new frmSelectGridDatum(-1);
            Ui.WhenShown<frmSelectGridDatum>(f =>
            {
                var rows = Ui.Field<BindingSource>(f, "qryGridsBindingSource");
                var countries = Ui.Field<ComboBox>(f, "comboBox1");
                var search = Ui.Field<TextBox>(f, "txbSearch");
                // 154 grids in all, 120 of them under WGS84 (World) and 11 under Europe; the two
                // searches then bring the rows to 2 and to 1, the row Accept takes.
                Assert.Equal(154, rows.Count);
                countries.SelectedIndex = 1; // WGS84 (World): the UTM zones
                Assert.Equal(120, rows.Count);
                countries.SelectedItem = countries.Items.Cast<object>().Single(c => c.ToString() == "Europe");
                Assert.Equal(11, rows.Count);
                search.Text = "zone 30N";
                Ui.Call(f, "btnSearch_Click");
                Assert.Equal(2, rows.Count);
                search.Text = "25830";
                Ui.Call(f, "btnSearch_Click");
                Assert.Equal(1, rows.Count);
                Ui.Call(f, "btnAccept_Click");
            });
            picker.ShowDialog();
            Assert.Equal(DialogResult.OK, picker.DialogResult);
            Assert.Equal(25830, picker.m_EPSG);
            Assert.Equal("ETRS89 / UTM zone 30N", picker.m_gridName);
            Assert.Equal("Europe", picker.m_countryName);

            // A search that matches nothing leaves no row to accept: the dialog closes without OK.
            var again = new frmSelectGridDatum(-1);
            Ui.WhenShown<frmSelectGridDatum>(f =>
            {
                Ui.Field<TextBox>(f, "txbSearch").Text = "no such grid";
                Ui.Call(f, "btnSearch_Click");
                Ui.Call(f, "btnAccept_Click");
            });
            again.ShowDialog();
            Assert.Equal(DialogResult.Cancel, again.DialogResult);
            Assert.Equal(25830, again.m_EPSG);
        }

        [Fact]
        public void DgwFile_RoundTripsItsFiveValues_AndAShortFileIsRejected()
        {
            string file = Path.Combine(Ui.AppPath, "georef_test.dgw");
            try
            {
                // Compared exactly: each value, the rotation's fifteen digits included, must come
                // back unchanged.
                double[] values = { 440000.125, 4470000.5, -0.785398163397448, 0.3048006096, 25830 };
                Functions.WriteGeoRefParams(file, values);
                Assert.Equal(values, Functions.ReadGeoRefParams(file));

                // Cut to its first four lines the file is short, and the reader returns null.
                File.WriteAllLines(file, File.ReadAllLines(file).Take(4));
                Assert.Null(Functions.ReadGeoRefParams(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
