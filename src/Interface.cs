/*
 * Bridges a host drawing program and an embedded globe viewer, and opens a set of option dialogs
 * whose answers go back to the host as LispString text. Coordinates travel from drawing units to
 * grid units to latitude/longitude through UTMtoLL, which first applies the origin, scale and
 * rotation stored by CE_SetGeoRefParams and then projects with the shared GpsToolkit objects;
 * WGS84toUTM runs the same chain in reverse. Views, altitudes and screen captures need the plugin
 * form _fGE to be ready first, which initGE and CE_InitGE ensure by pumping messages until it
 * reports Initialized. Most dialog entry points first pass CheckLicense, then show their form
 * either top-most on its own or owned by the host window through a hidden frmWrapper. Several
 * forms and grids are kept in fields so the host can call back between steps, feeding picked
 * points, polygons and cells to the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using LogicNP.CryptoLicensing;
using System.Drawing;
using System.Drawing.Imaging;
using GMap.NET.WindowsForms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using GMap.NET.WindowsForms.Markers;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using Google.KML;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;
using System.Xml;
using AMS.Profile;
using System.Globalization;
using GpsToolkit;

using GEPlugin;

namespace ZALBEZO
{
    #region COM Class Interface

    /// <summary>
    /// Interface that exposes the public methods of a Managed code COM object used by the AutoCAD drawing code
    /// <remarks>
    /// They contain calls to the Managed code to initialize the GE Plugin and set the 
    /// view, then request an image that gets saved to disk. The Autocad drawing 
    /// code then inserts the image as an overlay to the drawing background.  
    /// The com object also provides method for various message boxes to save code complexity
    /// in the Autocad LisP code.
    /// </remarks>
    /// </summary>
    [GuidAttribute("C4C9A8F7-C52A-4829-83E7-2D063E9F48A8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Interface : IManagedInterface
    {
        /// <summary>
        /// Validation key given to the shared CryptoLicense; every license code loaded or saved
        /// through _license is checked against it.
        /// </summary>
        public const string validationKey = "YOUR_LICENSE_VALIDATION_KEY";
        /// <summary>
        /// Buffer length, in characters, that GetShortFile gives to GetShortPathName; a short path
        /// longer than this does not fit the buffer.
        /// </summary>
        private const int MAX_PATH = 512;

        /// <summary>
        /// Form hosting the globe plugin, created lazily by CE_InitGE, reused while it is not
        /// disposed, and cleared by CE_DeInitGE.
        /// </summary>
        public frmGE _fGE;
        public bool _initialized;
        private geDocument _m_geKmlDom;
        /// <summary>
        /// Flag read inside the CE_InitGE wait loop; CE_InitGE resets it to false before waiting,
        /// and the Cancel setter raises it while messages are being pumped.
        /// </summary>
        private bool _cancel;
        /// <summary>
        /// Grid parameter objects are held as plain object so they can be passed by ref to
        /// GpsProjection.TransformGrid; _wgs84Grid is set in CreateObjects, and _utmGrid is
        /// set whenever a datum is loaded.
        /// </summary>
        private object _wgs84Grid;
        private object _utmGrid;
        private frmGeoRefDWG _frmGeoRefDWG;
        /// <summary>
        /// Host window handle saved by CE_SetGeoRefDWGFrm and reused by CE_ShowGeoRefDWGfrm to own
        /// the dialog; -1 means no owner window.
        /// </summary>
        private int _intHwnd;
        private frmEditGeoRefParams _frmEditGeoparams;
        private frmGeoRefDwgPts _frmGeoRefPts;
        private frmPolygonSurfaceOptions PolygonForm;
        /// <summary>
        /// Georeference transform between drawing and grid coordinates, the identity until
        /// CE_SetGeoRefParams sets it: _vecOrigin is added to drawing points, _ptScale is the pivot
        /// for scaling and rotation (the same point as the origin), _scaleFactor multiplies and
        /// _theta rotates.
        /// </summary>
        private CVectorXY _vecOrigin = new CVectorXY(0, 0);
        private CPointXY _ptScale = new CPointXY(0, 0);
        internal double _scaleFactor = 1;
        private double _theta;
        /// <summary>
        /// Datum id last applied by CE_SetGeoRefParams, taken as an int from the fifth
        /// geoparameter.
        /// </summary>
        private int _gpsDatum;
        /// <summary>
        /// Grids of cells filled one at a time by the host: each cell stays null until written;
        /// point cells hold x, y, z and line cells hold two endpoints as six values.
        /// </summary>
        private double[,][] _ptArray;
        private double[,][] _lineHArray;
        private double[,][] _lineVArray;
        /// <summary>
        /// When true, an evaluation license still opens the license dialog in
        /// CheckLicense(CEFeature, int); CE_ShowEvalForm changes it and the default is true.
        /// </summary>
        private bool _modalForm = true;

        /// <summary>
        /// License state is static, so every instance in the process shares one loaded license; the
        /// storage mode is passed as a raw enum value.
        /// </summary>
        public static CryptoLicense _license = new CryptoLicense((LicenseStorageMode)2, validationKey);
        public static CultureInfo _cInfoEnUS = new CultureInfo("en-US");
        /// <summary>
        /// Projection and grid objects are static and created lazily by CreateObjects;
        /// m_gpsGEGridParameters is the fixed geographic grid and m_gpsGridParameters the user's
        /// projected grid, so loading a datum in one instance changes it for all instances.
        /// </summary>
        public static GpsProjection m_gpsProjection = null;
        public static GpsGridParameters m_gpsGEGridParameters = null;
        public static GpsGridParameters m_gpsGridParameters = null;
        /// <summary>
        /// Parsed language files; they stay null when a file is missing or unreadable, and GetLang
        /// and CE_GetTranslatedMessage then fall back to their defaults.
        /// </summary>
        public static XmlDocument _messageDoc = null;
        public static XmlDocument _appMessageDoc = null;

        /// <summary>
        /// Win32 call used by GetShortFile to get the short form of a path, so paths containing
        /// spaces can be joined into a command line without quotes.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)]
                                                 string path,
                                                 [MarshalAs(UnmanagedType.LPTStr)]
                                                 StringBuilder shortPath,
                                                 int shortPathLength);

        /// <summary>
        /// Order matters here: help is set up first, then the license is loaded, so a machine with
        /// no stored license has an evaluation code saved before any CheckLicense call.
        /// </summary>
        public Interface()
        {
            Functions.InitHelp();

            // Load returns false when nothing is stored yet; the evaluation code is then saved so
            // that later loads find it.
            if (!Interface._license.Load())
            {
                Interface._license.LicenseCode = "YOUR-EVALUATION-LICENSE-CODE";
                Interface._license.Save();
            }

            // Only the UI culture is fixed here; the formatting culture that governs number
            // parsing and ToString output is set in CE_InitCE.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            // A missing or malformed language file leaves the document null, which makes the
            // translation calls return their default text.
            if (File.Exists(Functions.GetAppPath() + "\\application.lng"))
            {
                try
                {
                    Interface._messageDoc = new XmlDocument();
                    Interface._messageDoc.Load(Functions.GetAppPath() + "\\application.lng");
                }
                catch
                {
                    Interface._messageDoc = null;
                }
            }

            if (File.Exists(Functions.GetAppPath() + "\\appmessages.lng"))
            {
                try
                {
                    Interface._appMessageDoc = new XmlDocument();
                    Interface._appMessageDoc.Load(Functions.GetAppPath() + "\\appmessages.lng");
                }
                catch
                {
                    Interface._appMessageDoc = null;
                }
            }

            _frmGeoRefDWG = null;
            _frmEditGeoparams = null;
            _frmGeoRefPts = null;
            PolygonForm = null;
            // -1 marks that no host window has been registered yet for the georeference form.
            _intHwnd = -1;
            _ptArray = null;
            _lineHArray = null;
            _lineVArray = null;
        }

        /// <summary>
        /// COM-visible descriptive text, exposed as a property rather than as an override of
        /// object.ToString.
        /// </summary>
        [ComVisible(true)]
        public string ToString
        {
            get { return "GE AutoCAD interface application."; }
        }

        /// <summary>
        /// Return codes: 1 when the plugin is ready, 0 when the plugin reports an error or when
        /// there is no network and no owner window, and -1 when the user cancels or after the
        /// no-network message has been shown.
        /// </summary>
        [ComVisible(true)]
        public int CE_InitGE(int intHwnd)
        {
            // Without a network the call stops before any form is created; with intHwnd -1 there
            // is no window to own a message box, so that failure is silent.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                if (intHwnd == -1)
                {
                    return 0;
                }

                MessageBox.Show(GetAcadWindow(intHwnd),
                    Functions.GetTranslatedMessage(494, "Internet connection not found."),
                    Functions.GetTranslatedMessage(231, "CAD-Earth"), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return -1;
            }

            // The form is reused across calls; only a missing or disposed form is rebuilt, which
            // starts the plugin loading again.
            if (this._fGE == null || this._fGE.IsDisposed)
            {
                this._fGE = new frmGE();
            }

            frmWait frmW = null;
            int retVal = 1;

            // The wait form appears only on a first load; if the plugin is already initialized,
            // frmW stays null and the wait loop below does not run.
            if (!this._fGE.Initialized)
            {
                frmW = new frmWait();

                if (intHwnd == -1)
                {
                    frmW.TopMost = true;
                    frmW.BringToFront();
                    frmW.Show();
                }
                else
                {
                    frmW.Show(GetAcadWindow(intHwnd));
                }
            }

            _cancel = false;

            // Application.DoEvents keeps the message loop running so the plugin can finish loading
            // and the wait form can register a cancel click; the loop ends on success, on a plugin
            // error or on cancel.
            while (!this._fGE.Initialized && !this._fGE.PlugInError && !(frmW != null && frmW.Canceled))
            {
                // _cancel can be raised through the Cancel property by handlers that run during
                // DoEvents; it returns -1 at once and leaves _fGE open.
                if (_cancel == true)
                {
                    if (frmW != null && !frmW.IsDisposed)
                    {
                        frmW.Close();
                    }

                    return -1;
                }

                Application.DoEvents();
            }

            if (frmW != null && !frmW.IsDisposed)
            {
                frmW.Close();
            }

            // Success path: no plugin error, and the wait form was either never shown or not
            // cancelled.
            if (!this._fGE.PlugInError)
            {
                if (frmW == null || !frmW.Canceled)
                {
                    return 1;
                }
            }

            // On failure the form is closed so the next call builds a fresh one; a plugin error
            // gives 0 and a user cancel gives -1.
            if (this._fGE.PlugInError)
            {
                retVal = 0;
            }
            else
            {
                retVal = -1;
            }

            if (!this._fGE.IsDisposed)
            {
                this._fGE.Close();
            }

            return retVal;
        }

        /// <summary>
        /// The getter reports the flag; the setter raises it whatever value is assigned.
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = true; }
        }

        /// <summary>
        /// Every view and KML call passes through here so the plugin is loaded first, with -1
        /// meaning the wait form has no owner; any result from CE_InitGE other than 1, including a
        /// cancel, is reported as false.
        /// </summary>
        private bool initGE()
        {
            if (CE_InitGE(-1) != 1)
            {
                return false;
            }
            //set default units to meters
            ((IGEOptions)(this._fGE.m_ge.getOptions())).setUnitsFeetMiles(0);
            return true;
        }

        /// <summary>
        /// Reads through to the plugin form, so _fGE must already exist.
        /// </summary>
        public bool Initialized
        {
            get { return this._fGE.Initialized; }
        }

        /// <summary>
        /// Sets the CAD-Earth showing the eval form
        /// </summary>
        [ComVisible(true)]
        public int CE_ShowEvalForm
        {
            // Only the value 1 turns the evaluation dialog on; every other value turns it off.
            set
            {
                if (value == 1)
                {
                    _modalForm = true;
                }
                else
                {
                    _modalForm = false;
                }
            }
        }

        /// <summary>
        /// Shows the Google Earth window
        /// </summary>
        [ComVisible(true)]
        public void CE_ShowGE()
        {
            // The form is made visible only after initGE reports a loaded plugin.
            if (!initGE())
            {
                return;
            }

            this._fGE.Visible = true;
        }

        /// <summary>
        /// Uses the GE API to shift the view to the location 
        /// </summary>
        [ComVisible(true)]
        public int CE_SetViewUTM(double xUTM, double yUTM, double wView, double hView, int waitSeconds,
                                 int displayMessage, int intHwnd)
        {

            // Returns 1 only when the plugin is ready and the view finished streaming without a
            // cancel; wView and hView are drawing units that GetKmlCamera turns into a camera
            // altitude.
            if (!initGE())
            {
                return 0;
            }

            GEPlugin.KmlCameraCoClass cam = this.GetKmlCamera(xUTM, yUTM, wView, hView);

            if (SetKmlCamera(cam, intHwnd, waitSeconds, displayMessage == 1))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Builds a straight-down camera over a drawing point: the point goes through UTMtoLL, tilt
        /// and roll are cleared, and the altitude comes from whichever side of the view limits the
        /// fit.
        /// </summary>
        private GEPlugin.KmlCameraCoClass GetKmlCamera(double xUTM, double yUTM, double wView, double hView)
        {
            double lon = 0;
            double lat = 0;

            // convert x & y to long & lat
            this.UTMtoLL(xUTM, yUTM, ref lon, ref lat);

            // get current view
            GEPlugin.KmlCameraCoClass cam = (GEPlugin.KmlCameraCoClass)this._fGE.m_ge.getView().copyAsCamera(
                this._fGE.m_ge.ALTITUDE_RELATIVE_TO_GROUND);

            // set the target latitude and longitude
            cam.setLatitude(lat);
            cam.setLongitude(lon);

            // reset tilt and roll
            cam.setRoll(0);
            cam.setTilt(0);

            // With no area given, the altitude falls back to 100 drawing units, converted to
            // metres by _scaleFactor.
            if (wView == 0 || hView == 0)
            {
                cam.setAltitude(100 * _scaleFactor);
            }
            else
            {
                // Compares the window's aspect with the requested area's aspect, and the
                // relatively wider side governs. Example: an 800 by 600 window and a 1000 by 500
                // area (aspect 2.0) with _scaleFactor 1 give altitude 1000 × 1.15 = 1150; a 500 by
                // 1000 area would give 1000 × 1.75 = 1750.
                if (this._fGE.ViewWidth / this._fGE.ViewHeight < wView / hView)
                {
                    cam.setAltitude(wView * _scaleFactor * 1.15);
                }
                else
                {
                    cam.setAltitude(hView * _scaleFactor * 1.75);
                }
            }

            return cam;
        }

        private bool SetKmlCamera(GEPlugin.KmlCameraCoClass cam, int intHwnd, int waitSeconds,
                                     bool displayMessage)
        {

            // setAbstractView only starts the camera move; WaitForViewChange then blocks until the
            // plugin has streamed the new view.
            this._fGE.m_ge.getView().setAbstractView(cam);

            return this.WaitForViewChange(intHwnd, waitSeconds, displayMessage);
        }

        /// <summary>
        /// Blocks while pumping messages until streaming reaches 100 percent, then for waitSeconds
        /// more; it returns false only when the optional wait form is cancelled.
        /// </summary>
        public bool WaitForViewChange(int intHwnd, int waitSeconds, bool displayMessage)
        {
            frmWait frmW = null;

            if (displayMessage)
            {
                frmW = new frmWait();
                frmW.Message = Functions.GetTranslatedMessage(495, "Locating site in Google Earth.") +
                               "\n" + Functions.GetTranslatedMessage(329, "Please wait...");

                if (intHwnd == -1)
                {
                    frmW.TopMost = true;
                    frmW.BringToFront();
                    frmW.Show();
                }
                else
                {
                    frmW.Show(GetAcadWindow(intHwnd));
                }
            }

            //wait for GE Plugin to process the new view
            while (this._fGE.m_ge.getStreamingPercent() != 100f && !(frmW != null && frmW.Canceled))
            {
                Application.DoEvents();
            }

            if (frmW != null && frmW.Canceled)
            {
                return false;
            }

            // A waitSeconds of 0 returns as soon as streaming is complete, with no extra delay.
            if (waitSeconds == 0)
            {
                if (frmW != null && !frmW.IsDisposed) frmW.Close();
                return true;
            }

            //delay to allow more data to download
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            // Example: waitSeconds 3 gives an interval of 3000 ms, and the loop below spins until
            // OnTimerTick disables the timer.
            t.Interval = waitSeconds * 1000; //set to waitSeconds secs
            t.Enabled = true;
            // A Windows Forms timer fires through the message loop, so the DoEvents loop below is
            // what lets the tick arrive at all.
            t.Tick += new EventHandler(this.OnTimerTick);

            while (t.Enabled && !(frmW != null && frmW.Canceled))
            {
                Application.DoEvents();
            }

            if (frmW != null && frmW.Canceled)
            {
                return false;
            }

            if (frmW != null && !frmW.IsDisposed)
            {
                frmW.Close();
            }

            return true;
        }

        /// <summary>
        /// Stopping the timer is the signal that ends the waiting loops in WaitForViewChange and
        /// waitRenderFinish.
        /// </summary>
        private void OnTimerTick(Object sender, EventArgs e)
        {
            System.Windows.Forms.Timer t = sender as System.Windows.Forms.Timer;
            t.Stop();
            t.Enabled = false;
        }

        /// <summary>
        /// Measures the visible globe span by hit-testing two pixels set 30 pixels in from opposite
        /// corners; both extents are absolute degree differences, so the order of the two hits does
        /// not matter.
        /// </summary>
        private void GetCurrentViewExtents(out double lonExtent, out double latExtent)
        {
            GEHitTestResultCoClass tlHIT = (GEHitTestResultCoClass)this._fGE.m_ge.getView().hitTest(
                30, (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (float)(this._fGE.ViewHeight - 30), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (ushort)this._fGE.m_ge.HIT_TEST_GLOBE);
            GEHitTestResultCoClass brHIT = (GEHitTestResultCoClass)this._fGE.m_ge.getView().hitTest(
                (float)(this._fGE.ViewWidth - 30), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                30, (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (ushort)this._fGE.m_ge.HIT_TEST_GLOBE);
            lonExtent = Math.Abs(tlHIT.getLongitude() - brHIT.getLongitude());
            latExtent = Math.Abs(tlHIT.getLatitude() - brHIT.getLatitude());
        }

        /// <summary>
        /// Uses the GE API to shift the view to the location 
        /// </summary>
        [ComVisible(true)]
        public int CE_SetView(double latitude, double longitude, double degwView, double deghView, int waitSeconds,
                              int displayMessage, int intHwnd)
        {

            if (!initGE())
            {
                return 0;
            }

            var cam = this.GetKmlCameraLL(longitude, latitude, degwView, deghView);

            if (SetKmlCamera(cam, intHwnd, waitSeconds, displayMessage == 1))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Turns the degree extents into drawing-unit lengths by projecting two points half an
        /// extent on either side of the centre and measuring between them, then multiplies by
        /// _scaleFactor to get metres.
        /// </summary>
        private GEPlugin.KmlCameraCoClass GetKmlCameraLL(double longitude, double latitude, double degwView,
                                                         double deghView)
        {
            // get current view
            GEPlugin.KmlCameraCoClass cam = ((GEPlugin.KmlCameraCoClass)this._fGE.m_ge.getView().copyAsCamera(
                this._fGE.m_ge.ALTITUDE_RELATIVE_TO_GROUND));

            // set the target latitude and longitude
            cam.setLatitude(latitude);
            cam.setLongitude(longitude);

            // reset tilt, roll and heading
            cam.setRoll(0);
            cam.setTilt(0);
            cam.setHeading(0);

            if (degwView == 0 || deghView == 0)
            {
                cam.setAltitude(100 * _scaleFactor);
            }
            else
            {
                double lonExtent;
                double latExtent;
                double x0 = 0;
                double y0 = 0;
                double x1 = 0;
                double y1 = 0;

                // Example: degwView 0.01 at longitude -3 projects -3.005 and -2.995 at the same
                // latitude; if those land 900 drawing units apart and _scaleFactor is 1, the
                // altitude is 900 × 1.15 = 1035.
                if (this._fGE.ViewWidth / this._fGE.ViewHeight < degwView / deghView)
                {
                    WGS84toUTM(longitude - degwView / 2, latitude, ref x0, ref y0);
                    WGS84toUTM(longitude + degwView / 2, latitude, ref x1, ref y1);
                    lonExtent = Math.Abs(x0 - x1);

                    cam.setAltitude(lonExtent * _scaleFactor * 1.15);
                }
                else
                {
                    WGS84toUTM(longitude, latitude - deghView / 2, ref x0, ref y0);
                    WGS84toUTM(longitude, latitude + deghView / 2, ref x1, ref y1);
                    latExtent = Math.Abs(y0 - y1);
                    cam.setAltitude(latExtent * _scaleFactor * 1.75);
                }
            }

            return cam;
        }

        /// <summary>
        /// Defines UTM projection parameters
        /// </summary>
        /// <param name="datum">EPSG UTM Datum code (from a specific UTM zone)</param>
        [ComVisible(true)]
        public void CE_DefineUTM(int datum)
        {
            // This may be the first call, so the objects are created on demand; the datum id
            // replaces the projected grid used by every conversion until the next datum call.
            CreateObjects();

            m_gpsGridParameters.LoadFromId(datum);

            _utmGrid = m_gpsGridParameters;
        }

        [ComVisible(true)]
        public void CE_CloseUTM()
        {
            // Nothing is released; the shared projection objects stay alive for later conversions.
            return;
        }


        [ComVisible(true)]
        public void CE_CloseWGS84()
        {
            // Nothing is released here either; the geographic grid stays loaded in the static
            // fields.
            return;
        }

        /// <summary>
        /// Checks if UTM projection parameters are defined, otherwise throws, 
        /// this will force to call CE_DefineUTM before using other functions
        /// </summary>
        public void CheckUTMGPS()
        {
            // Both grids must be loaded before any conversion; an Id of 0 means no datum has been
            // loaded, and the exception carries the translated message.
            CreateObjects();

            if (m_gpsGridParameters == null || m_gpsGridParameters.Id == 0)
            {
                throw new Exception(Functions.GetTranslatedMessage(496, "Coordinate system not defined."));
            }

            if (m_gpsGEGridParameters == null || m_gpsGEGridParameters.Id == 0)
            {
                throw new Exception(Functions.GetTranslatedMessage(497, "Datum not defined."));
            }
        }

        /// <summary>
        /// Converts from UTM to Long Lat coords
        /// </summary>
        private void UTMtoLL(double xUTM, double yUTM, ref double longitude, ref double latitude)
        {
            //lat lon in decimal degrees
            CheckUTMGPS();

            // Forward transform from drawing to grid: add the origin, scale about _ptScale, then
            // rotate about it. Example with origin (500000, 4000000), scale 2 and no rotation:
            // drawing (10, 20) becomes (500010, 4000020) and then (500020, 4000040) before
            // projection.
            CPointXY tempPt = new CPointXY(xUTM, yUTM);
            tempPt += _vecOrigin;

            if (_scaleFactor != 1)
            {
                tempPt = _ptScale + (tempPt - _ptScale) * _scaleFactor; //apply scale
            }

            // Rotation is applied after scaling; WGS84toUTM undoes the two steps in the reverse
            // order, so the conversions stay inverses of each other.
            if (_theta != 0)
            {
                tempPt = _ptScale + (tempPt - _ptScale).Rotate(_theta); //apply rotation
            }

            // The shared projection object carries input and output through its own properties, so
            // conversions must not interleave; the result is read straight after TransformGrid.
            m_gpsProjection.Easting = tempPt.X;
            m_gpsProjection.Northing = tempPt.Y;
            m_gpsProjection.TransformGrid(ref _utmGrid, ref _wgs84Grid);

            longitude = m_gpsProjection.Longitude;
            latitude = m_gpsProjection.Latitude;
        }

        [ComVisible(true)]
        public double CE_GetUTMGroundAltitude(double xUTM, double yUTM)
        {
            // The altitude comes from the globe's terrain model at the converted point and is
            // divided by _scaleFactor to give drawing units; for example, 250 m with scale 0.5
            // returns 500.
            double longitude = 0;
            double latitude = 0;

            // convert UTM to Lat and Long decimal degrees
            this.UTMtoLL(xUTM, yUTM, ref longitude, ref latitude);

            // get Ground lon long from GE
            return this._fGE.m_ge.getGlobe().getGroundAltitude(latitude, longitude) / _scaleFactor;
        }

        [ComVisible(true)]
        public double CE_GEtUTMViewGroundAltitude(double xUTM, double yUTM)
        {
            // Unlike CE_GetUTMGroundAltitude, this hit-tests the rendered terrain at the point's
            // screen position, so the point has to be on screen; a miss returns 0 rather than
            // throwing.
            double longitude = 0;
            double latitude = 0;

            // convert UTM to Lat and Long decimal degrees
            this.UTMtoLL(xUTM, yUTM, ref longitude, ref latitude);

            // get view screen coordinates for xUTM, yUTM
            KmlVec2CoClass screenPt =
                (KmlVec2CoClass)this._fGE.m_ge.getView().project(latitude, longitude, 0, this._fGE.m_ge.ALTITUDE_CLAMP_TO_GROUND);

            // A null projection is reported as an exception carrying a translated message.
            if (screenPt == null)
            {
                throw new Exception(Functions.GetTranslatedMessage(498, "Error getting projection vector."));
            }

            // get ground from GE
            GEHitTestResultCoClass htr = (GEHitTestResultCoClass)this._fGE.m_ge.getView().hitTest(
                (float)screenPt.getX(), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (float)screenPt.getY(), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (ushort)this._fGE.m_ge.HIT_TEST_TERRAIN);

            //if a result isn't found 
            if (htr == null)
            {
                return 0;
            }

            return htr.getAltitude() / _scaleFactor;
        }

        public double GetGroundAltitude(double latitude, double longitude)
        {
            // Takes degrees directly and returns drawing units; no plugin check is made here, so
            // _fGE must already be initialized.
            return this._fGE.m_ge.getGlobe().getGroundAltitude(latitude, longitude) / _scaleFactor;
        }

        [ComVisible(true)]
        public string CE_UTMtoWGS84(double xUTM, double yUTM)
        {
            double longitude = 0;
            double latitude = 0;

            this.UTMtoLL(xUTM, yUTM, ref longitude, ref latitude);

            // The result is text in latitude-then-longitude order, formatted with the current
            // culture, for example "40.5, -3.7".
            return latitude + ", " + longitude;
        }

        public double[] UTMtoWGS84Array(double xUTM, double yUTM)
        {
            double longitude = 0;
            double latitude = 0;

            this.UTMtoLL(xUTM, yUTM, ref longitude, ref latitude);

            // The array order is the reverse of CE_UTMtoWGS84: longitude comes first.
            double[] res = new double[2]; //long,lat
            res[0] = longitude;
            res[1] = latitude;

            return res;
        }

        public bool SetUTM(double longitude, double latitude, int datum)
        {
            // Loads the datum, then warns with a Yes/No box when the point falls in another UTM
            // zone or hemisphere; it returns false only when the user answers anything other than
            // Yes.
            CreateObjects();

            m_gpsGridParameters.LoadFromId(datum);
            _utmGrid = m_gpsGridParameters;

            m_gpsProjection.Latitude = latitude;
            m_gpsProjection.Longitude = longitude;

            //Check Zone of point with UTM datum selected
            int zoneCorrect = (int)((longitude + 180) / 6 + 1);
            // Zones are 6 degrees wide starting at -180: longitude -3 gives 177 / 6 + 1 = 30.5,
            // truncated to zone 30; the datum's OriginLongitude goes through the same formula for
            // comparison.
            int zoneUser = (int)((m_gpsGridParameters.OriginLongitude + 180) / 6 + 1);

            if (zoneCorrect != zoneUser)
            {
                DialogResult result = MessageBox.Show(Functions.GetTranslatedMessage(565, "The UTM zone selected") +
                                                      " (" + zoneUser.ToString() + ") " +
                                                      Functions.GetTranslatedMessage(566,
                                                                                     "does not correspond with the UTM zone of the place") +
                                                      " (" + zoneCorrect + "). " +
                                                      Functions.GetTranslatedMessage(567,
                                                                                     "This may cause incorrect coordinate conversions.") +
                                                      "\n" +
                                                      Functions.GetTranslatedMessage(568, "Continue?"),
                                                      "CAD-Earth", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }

            //check latitude WGS-84 (datum is in the UTM range)
            if (Functions.IsWGS84(datum))
            {
                // Datums 32601 to 32660 count as northern, and any other id accepted by IsWGS84
                // counts as southern; below, a latitude of exactly 0 counts as south.
                bool Northern = (datum >= 32601 && datum <= 32660);

                if (((latitude > 0) ? true : false) != Northern)
                {
                    DialogResult result = MessageBox.Show(Functions.GetTranslatedMessage(569, "The hemisphere selected") +
                                                          " (" + ((Northern) ? Functions.GetTranslatedMessage(148, "North")
                                                                    : Functions.GetTranslatedMessage(150, "South")) + ") " +
                                                          Functions.GetTranslatedMessage(570,
                                                                                         "does not correspond with the hemisphere of the place") +
                                                          " (" +
                                                          ((latitude > 0) ? Functions.GetTranslatedMessage(148, "North")
                                                               : Functions.GetTranslatedMessage(150, "South")) +
                                                          ")." + "\n" +
                                                          Functions.GetTranslatedMessage(567,
                                                                                         "This may cause incorrect coordinate conversions.") +
                                                          "\n" +
                                                          Functions.GetTranslatedMessage(568, "Continue?"),
                                                          "CAD-Earth", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result != DialogResult.Yes)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void CreateObjects()
        {
            // Runs at the start of every datum and conversion path; because the fields are static,
            // each object is created only once per process.
            if (m_gpsProjection == null)
            {
                m_gpsProjection = new GpsProjection();
                m_gpsProjection.RegistrationCode = "YOUR_GPSTOOLKIT_REGISTRATION_CODE";
            }

            if (m_gpsGEGridParameters == null)
            {
                m_gpsGEGridParameters = new GpsGridParameters();

                // The geographic grid is loaded with id 4326; Id is also set directly so that
                // CheckUTMGPS sees it as defined.
                m_gpsGEGridParameters.LoadFromId(4326);
                m_gpsGEGridParameters.Id = 4326;
            }
            // Every instance keeps the shared geographic grid in _wgs84Grid.
            _wgs84Grid = m_gpsGEGridParameters;
            // The projected grid starts with no datum loaded, and CheckUTMGPS rejects it until
            // CE_DefineUTM, SetUTM or CE_SetGeoRefParams loads one.
            if (m_gpsGridParameters == null)
            {
                m_gpsGridParameters = new GpsGridParameters();
            }
        }

        /// <summary>
        /// Converts from Lat & Long to UTM using GPS Toolkit
        /// </summary>
        public void WGS84toUTM(double longitude, double latitude, ref double xUTM, ref double yUTM)
        {
            // Inverse of UTMtoLL: project to the grid, undo the rotation, undo the scale, then
            // subtract the origin. Example with origin (500000, 4000000) and scale 2: grid
            // (500020, 4000040) returns drawing (10, 20).
            CheckUTMGPS();

            m_gpsProjection.Latitude = latitude;
            m_gpsProjection.Longitude = longitude;

            //switch to UTM
            m_gpsProjection.TransformGrid(ref _wgs84Grid, ref _utmGrid);

            xUTM = m_gpsProjection.Easting;
            yUTM = m_gpsProjection.Northing;

            CPointXY tempPt = new CPointXY(xUTM, yUTM);

            if (_theta != 0)
            {
                tempPt = _ptScale + (tempPt - _ptScale).Rotate(-_theta); //apply back rotation
            }
            if (_scaleFactor != 1)
            {
                tempPt = _ptScale + (tempPt - _ptScale) / _scaleFactor; //apply back scale
            }

            tempPt -= _vecOrigin;
            xUTM = tempPt.X;
            yUTM = tempPt.Y;
        }

        public string WGS84toUTM(double longitude, double latitude)
        {
            // Text form of the drawing coordinates as "x, y", formatted with the current culture.
            double xutm = 0, yutm = 0;
            this.WGS84toUTM(longitude, latitude, ref xutm, ref yutm);

            return xutm + ", " + yutm;
        }

        public double[] WGS84toUTMArray(double longitude, double latitude)
        {
            double xutm = 0, yutm = 0;
            this.WGS84toUTM(longitude, latitude, ref xutm, ref yutm);

            double[] res = new double[2];
            res[0] = xutm;
            res[1] = yutm;

            return res;
        }

        public void WGS84toUTMArray(double[] lon, double[] lat)
        {
            // Converts in place: after the call, lon holds x and lat holds y at each index, so lat
            // must be at least as long as lon.
            CheckUTMGPS();

            int len = lon.Length;

            double xUTM = 0;
            double yUTM = 0;

            for (int i = 0; i < len; i++)
            {
                this.WGS84toUTM(lon[i], lat[i], ref xUTM, ref yUTM);
                lon[i] = xUTM;
                lat[i] = yUTM;
            }

            return;
        }

        /// <summary>
        /// shows a form to import GE Places, Points, Polylines, Polygons, or Models
        /// as AutoCAD Points, Lines, Polylines, Polyface meshes , or blocks
        /// </summary>
        [ComVisible(true)]
        public string CE_ImportObjectsFromGEOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Basic, intHwnd))
            {
                return "";
            }

            // The host passes its lists as plain objects; the casts expect string arrays and throw
            // on anything else.
            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            frmImportObjectsFromGEOptions frmImport = new frmImportObjectsFromGEOptions(this,
                layers, textStyles, currentLayer, currentStyle);

            // With no host window the dialog stands alone and top-most; otherwise a hidden
            // frmWrapper, shown with the host window as owner, becomes the dialog's parent so the
            // dialog stays tied to the host window, and the wrapper is closed once the dialog
            // returns.
            if (intHwnd == -1)
            {
                frmImport.TopMost = true;
                frmImport.BringToFront();
                frmImport.ShowDialog();
            }
            else
            {
                Form frm = new frmWrapper();
                frm.Show(GetAcadWindow(intHwnd));
                frm.Visible = false;
                frmImport.ShowDialog(frm);
                frm.Close();
            }

            // LispString is returned only on OK; any other way of closing gives an empty string.
            if (frmImport.DialogResult == DialogResult.OK)
            {
                return frmImport.LispString;
            }
            return "";
        }


        /// <summary>
        /// shows a form to export AutoCAD Points, Lines, Polylines, Polyface meshes
        /// as Places, Points, Polylines, or Polygons
        /// </summary>
        public string CE_ExportObjectsToGEOptions(int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Basic, intHwnd))
            {
                return "";
            }

            // Export dialog without host lists; it uses the same Basic license check and the same
            // parenting as the import dialog.
            frmExportObjectsToGEOptions frmExport = new frmExportObjectsToGEOptions();

            if (intHwnd == -1)
            {
                frmExport.TopMost = true;
                frmExport.BringToFront();
                frmExport.ShowDialog();
            }
            else
            {
                Form frm = new frmWrapper();
                frm.Show(GetAcadWindow(intHwnd));
                frm.Visible = false;
                frmExport.ShowDialog(frm);
                frm.Close();
            }

            if (frmExport.DialogResult == DialogResult.OK)
            {
                return frmExport.LispString;
            }
            return "";
        }

        /// <summary>
        /// shows a form to read a polyface mesh surface or a set of 3D faces surface from AutoCAD
        /// </summary>
        public string CE_ImportPolygonMeshFromGEOptions(int intHwnd, int checkLicense)
        {
            // Any checkLicense value other than 1 skips the Plus license check.
            if (checkLicense == 1)
                if (!this.CheckLicense(CEFeature.Plus, intHwnd)) return "";

            // The form is kept in PolygonForm across calls so that CE_SetMeshRotation,
            // CE_SetMeshOriginPt and the polyline setters can update it between dialog sessions.
            if (this.PolygonForm == null || this.PolygonForm.IsDisposed)
            {
                this.PolygonForm = new frmPolygonSurfaceOptions();
            }

            if (intHwnd == -1)
            {
                this.PolygonForm.TopMost = true;
                this.PolygonForm.BringToFront();
                this.PolygonForm.ShowDialog();
            }
            else
            {
                Form frm = new frmWrapper();
                frm.Show(GetAcadWindow(intHwnd));
                frm.Visible = false;
                this.PolygonForm.ShowDialog(frm);
                frm.Close();
            }

            // A requested pick wins over the dialog result: the form records a FormAction, and
            // these fixed strings tell the host what to select before it calls again.
            if (this.PolygonForm.FormAction == FormAction.SelectClosedPolyline)
            {
                return "SelectClosedPolyline";
            }
            else if (this.PolygonForm.FormAction == FormAction.SelectOpenPolyline)
            {
                return "SelectOpenPolyline";
            }
            else if (this.PolygonForm.FormAction == FormAction.SelectAngle)
            {
                return "SelectAngle";
            }
            else if (this.PolygonForm.FormAction == FormAction.SelectPt)
            {
                return "SelectPt";
            }
            else if (this.PolygonForm.DialogResult == DialogResult.OK)
            {
                return this.PolygonForm.LispString;
            }

            return "";
        }

        /// <summary>
        /// shows a form to import an georeferenced image from GE
        /// containing an image imageUrl, and the lat long of the corners
        /// </summary>
        public string CE_ImportImageFromGEOptions(int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Basic, intHwnd))
            {
                return "";
            }

            // Image import dialog: Basic license, no host lists, and LispString returned on OK.
            frmImportImageGEOptions frmImport = new frmImportImageGEOptions();

            if (intHwnd == -1)
            {
                frmImport.TopMost = true;
                frmImport.BringToFront();
                frmImport.ShowDialog();
            }
            else
            {
                Form frm = new frmWrapper();
                frm.Show(GetAcadWindow(intHwnd));
                frm.Visible = false;
                frmImport.ShowDialog(frm);
                frm.Close();
            }

            if (frmImport.DialogResult == DialogResult.OK)
            {
                return frmImport.LispString;
            }
            return "";
        }

        /// <summary>
        /// Shows a form to export an image from AutoCAD to the Google Earth application
        /// </summary>
        public string CE_ExportImageToGEOptions(int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Basic, intHwnd))
            {
                return "";
            }

            // Image export dialog, with the same Basic license check and the same result handling
            // as the import dialogs.
            frmExportImageGEOptions frmExport = new frmExportImageGEOptions();

            if (intHwnd == -1)
            {
                frmExport.TopMost = true;
                frmExport.BringToFront();
                frmExport.ShowDialog();
            }
            else
            {
                Form frm = new frmWrapper();
                frm.Show(GetAcadWindow(intHwnd));
                frm.Visible = false;
                frmExport.ShowDialog(frm);
                frm.Close();
            }

            if (frmExport.DialogResult == DialogResult.OK)
            {
                return frmExport.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select a profile layer then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_DrawProfileOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Plus, intHwnd))
            {
                return "";
            }

            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            // The profile, section, contour and slope dialogs share one pattern: a Plus license,
            // layer and text style lists from the host, and LispString returned on OK.
            frmProfile frm = new frmProfile(layers, textStyles, currentLayer, currentStyle);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select a profile layer then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_DrawSectionOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Plus, intHwnd))
            {
                return "";
            }

            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            // Cross-section options use the same layer and style inputs as the profile dialog.
            frmCrossSectionOptions frm = new frmCrossSectionOptions(layers, textStyles, currentLayer,
                currentStyle);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select a Section layer then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_AnnotateSectionOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int unitsfeet, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Plus, intHwnd))
            {
                return "";
            }

            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            // unitsfeet is passed to the annotation form unchanged.
            frmCrossSectionAnnotationOptions frm = new frmCrossSectionAnnotationOptions(layers, textStyles,
                currentLayer, currentStyle, unitsfeet);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select a E-W or N-S profile, layer then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_AnnotateProfileOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int unitsfeet, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Plus, intHwnd))
            {
                return "";
            }

            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            // Profile annotation takes the same inputs as section annotation, including unitsfeet.
            frmProfileAnnotationOptions frm = new frmProfileAnnotationOptions(layers, textStyles, currentLayer,
                currentStyle, unitsfeet);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select a profile layer then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_ContourLinesOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Plus, intHwnd))
            {
                return "";
            }

            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            // Contour options: Plus license, then LispString on OK.
            frmContourLinesOptions frm = new frmContourLinesOptions(layers, textStyles, currentLayer,
                currentStyle);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select the contour labels' layer, style, height and decimals then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_ContourLabelsOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle)
        {
            // No window handle is passed, so the dialog is shown top-most with no owner, as the
            // other members do for -1; LispString on OK.
            frmContourLabelsOptions frm = new frmContourLabelsOptions((string[])lstLayers, (string[])lstTextStyles,
                currentLayer, currentStyle);
            frm.TopMost = true;
            frm.BringToFront();
            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select a Slopeanalysis layer then sends the value back to the Autocad Lisp code
        /// </summary>
        [ComVisible(true)]
        public string CE_SlopeAnalysisOptions(object lstLayers,
            object lstTextStyles, string currentLayer, string currentStyle, int intHwnd)
        {
            if (!this.CheckLicense(CEFeature.Plus, intHwnd))
            {
                return "";
            }

            string[] layers = (string[])lstLayers;
            string[] textStyles = (string[])lstTextStyles;

            // Slope analysis options follow the same Plus-licensed pattern as the contour dialog.
            frmSlopeAnalysisOptions frm = new frmSlopeAnalysisOptions(layers, textStyles, currentLayer,
                currentStyle);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Opens a form to select the placemark block
        /// </summary>
        [ComVisible(true)]
        public string CE_SelectPlacemarkBlock(int intHwnd)
        {
            // No license check is made here, unlike most other option dialogs.
            frmSelectPlacemarkBlock frm = new frmSelectPlacemarkBlock();

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Disposes the Google Earth Plugin and the form that contains the control
        /// </summary>
        [ComVisible(true)]
        public void CE_DeInitGE()
        {
            // Does nothing when the form was never created or is already disposed.
            if (this._fGE == null || this._fGE.IsDisposed)
            {
                return;
            }

            // The browser control is stopped and disposed before the form, and both references are
            // cleared so that the next CE_InitGE builds a new form.
            this._fGE.WebBrowserCtrl.Stop();
            this._fGE.WebBrowserCtrl.Dispose();
            this._fGE.WebBrowserCtrl = null;
            this._fGE.Dispose();
            this._fGE = null;
        }

        private void waitRenderFinish()
        {
            // Waits the same way as WaitForViewChange but without a wait form or a cancel: it
            // pumps messages until streaming reaches 100 percent, then for a fixed 3 seconds.
            do
            {
                Application.DoEvents();
            } while (this._fGE.m_ge.getStreamingPercent() != 100f);

            //delay to allow layers to download
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 3000; //set to 3 secs
            t.Enabled = true;
            t.Tick += new EventHandler(this.OnTimerTick);

            while (t.Enabled)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Turns ON/OFF terrain layer in GE
        /// </summary>
        public void CE_SetTerrainLayerVisibility(int visible)
        {
            // visible is passed straight to the plugin as the enable flag, then the call waits for
            // the re-rendered view.
            this._fGE.m_ge.getLayerRoot().enableLayerById(this._fGE.m_ge.LAYER_TERRAIN, visible);

            this.waitRenderFinish();
        }

        /// <summary>
        /// Saves the current screen to a file in the CAD-Earth User App Data Directory
        /// </summary>
        public double[] CE_SaveDisplayedImage(string fileName, int convertToGrayScale, string imageFormat)
        {
            // The grids must be defined before capturing because the corners are converted to
            // drawing coordinates; the form is shown so that ScreenGrab captures rendered pixels.
            CheckUTMGPS();

            this._fGE.Visible = true;
            this.waitRenderFinish();

            // The grab is taken before the hit tests, so the image and the corner coordinates come
            // from the same settled view.
            Bitmap b = this._fGE.ScreenGrab();

            //get longitude, latitude
            GEHitTestResultCoClass cornerHit = (GEHitTestResultCoClass)this._fGE.m_ge.getView().hitTest(
                0, (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (float)(this._fGE.ViewHeight), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (ushort)this._fGE.m_ge.HIT_TEST_GLOBE);

            // The first hit test uses the pixel at column 0 on row ViewHeight, and the second uses
            // the same row at column ViewWidth; a hit that misses the globe raises an exception.
            if (cornerHit == null)
            {
                throw new Exception(Functions.GetTranslatedMessage(500,
                                                                   "Error calculating screen corner coordinates."));
            }

            double[] pt0 = this.WGS84toUTMArray(cornerHit.getLongitude(), cornerHit.getLatitude());

            double x0 = pt0[0];
            double y0 = pt0[1];

            cornerHit = (GEHitTestResultCoClass)this._fGE.m_ge.getView().hitTest(
                (float)(this._fGE.ViewWidth), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (float)(this._fGE.ViewHeight), (ushort)this._fGE.m_ge.UNITS_PIXELS,
                (ushort)this._fGE.m_ge.HIT_TEST_GLOBE);

            if (cornerHit == null)
            {
                throw new Exception(Functions.GetTranslatedMessage(500,
                                                                   "Error calculating screen corner coordinates."));
            }

            double[] pt1 = this.WGS84toUTMArray(cornerHit.getLongitude(), cornerHit.getLatitude());

            // dist and theta give, in drawing units, the length and angle of the edge between the
            // two sampled corners. Example: corners (1000, 2000) and (1300, 2400) give dist 500
            // and theta atan2(400, 300) ≈ 0.927 rad.
            double dist = Math.Sqrt(Math.Pow(pt1[0] - x0, 2) + Math.Pow(pt1[1] - y0, 2));
            double theta = Math.Atan2(pt1[1] - y0, pt1[0] - x0);

            if (convertToGrayScale == 1)
            {
                // Grayscale and the watermark change only the saved pixels, after the coordinates
                // have been taken.
                ConvertBitmapToGrayScale(b);
            }

            if (IsEvaluationLicense(_license))
            {
                Functions.TextWaterMark(b,
                                        Functions.GetTranslatedMessage(501, "CAD-Earth Demo Version"));
            }

            // Format strings other than BMP, JPEG and TIFF fall through to Bitmap.Save without an
            // explicit format.
            if (imageFormat == "BMP")
            {
                b.Save(fileName, ImageFormat.Bmp);
            }
            else if (imageFormat == "JPEG")
            {
                b.Save(fileName, ImageFormat.Jpeg);
            }
            else if (imageFormat == "TIFF")
            {
                b.Save(fileName, ImageFormat.Tiff);
            }
            else
            {
                b.Save(fileName);
            }

            this._fGE.Visible = false;

            // Result order read by the caller: x0, y0, dist, theta, pixel width, pixel height,
            // horizontal resolution.
            double[] result = {x0, y0, dist, theta, b.Width, b.Height, b.HorizontalResolution};
            b.Dispose();

            return result;
        }

        [ComVisible(true)]
        public int CE_Confirm(string message, int intHwnd)
        {
            // Yes gives 1 and every other answer gives 0; intHwnd -1 shows a box with no owner.
            DialogResult res;

            if (intHwnd == -1)
            {
                res = MessageBox.Show(message,
                                      "CAD-Earth", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                res = MessageBox.Show(GetAcadWindow(intHwnd), message, "CAD-Earth", MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Question);
            }

            if (res == DialogResult.Yes)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Takes a screenshot of the area passed and saves it to a file name
        /// <remarks>
        /// Used by Overlay functions to draw the  ShowGE plugin image
        /// </remarks>
        /// </summary>
        public void CE_TakeScreenShot(int xminScreen, int yminScreen, int xmaxScreen, int ymaxScreen,
                                      int BackColorR, int BackColorG, int BackColorB, int newBackColorR,
                                      int newBackColorG, int newBackColorB, int makeBackGTransparent,
                                      int colorConv, int changeBackgColor,
                                      string imageFormat, string fileName)
        {
            // The size uses absolute differences, so the corners may arrive in either order, but
            // the copy always starts at (xminScreen, yminScreen); for example, x from 100 to 400
            // gives a width of 300.
            Size s = new Size(Math.Abs(xmaxScreen - xminScreen), Math.Abs(ymaxScreen - yminScreen));
            using (Bitmap b = new Bitmap(s.Width, s.Height, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.CopyFromScreen(xminScreen, yminScreen, 0, 0, s, CopyPixelOperation.SourceCopy);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                Color backColor = Color.FromArgb(BackColorR, BackColorG, BackColorB);
                Color newBackColor = Color.FromArgb(newBackColorR, newBackColorG, newBackColorB);
                bool changeBackground = ((changeBackgColor == 1) ? true : false);

                // Modes follow ColorConvMode: 0 none, 1 black and white, 2 grayscale.
                // Black-and-white mode, and grayscale on a black background, force the background
                // to be replaced with white.
                if (colorConv == (int)ColorConvMode.BlackAndWhite || (colorConv == (int)ColorConvMode.GrayScale && backColor.ToArgb() == Color.Black.ToArgb()))
                {
                    newBackColor = Color.White;
                    changeBackground = true;
                }

                ConvertBitmap(b, backColor, newBackColor, colorConv, changeBackground);

                // Transparency keys on whichever colour the background has after ConvertBitmap,
                // and this branch always saves PNG regardless of imageFormat.
                if (makeBackGTransparent == 1)
                {
                    if (changeBackground)
                    {
                        b.MakeTransparent(newBackColor);
                    }
                    else
                    {
                        b.MakeTransparent(backColor);
                    }

                    // The watermark is drawn after MakeTransparent, so its pixels are not keyed
                    // out.
                    if (IsEvaluationLicense(_license))
                    {
                        Functions.TextWaterMark(b,
                                                Functions.GetTranslatedMessage(501, " CAD-Earth Demo "));
                    }

                    b.Save(fileName, ImageFormat.Png);
                }
                else
                {
                    if (IsEvaluationLicense(_license))
                    {
                        Functions.TextWaterMark(b,
                                                Functions.GetTranslatedMessage(501, " CAD-Earth Demo "));
                    }

                    // Without transparency, the requested format decides the encoder; an unknown
                    // name saves without an explicit format.
                    if (imageFormat == "BMP")
                    {
                        b.Save(fileName, ImageFormat.Bmp);
                    }
                    else if (imageFormat == "JPEG")
                    {
                        b.Save(fileName, ImageFormat.Jpeg);
                    }
                    else if (imageFormat == "TIFF")
                    {
                        b.Save(fileName, ImageFormat.Tiff);
                    }
                    else if (imageFormat == "GIF")
                    {
                        b.Save(fileName, ImageFormat.Gif);
                    }
                    else if (imageFormat == "PNG")
                    {
                        b.Save(fileName, ImageFormat.Png);
                    }
                    else
                    {
                        b.Save(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Averages the three channels of each pixel; for example, bytes 30, 60 and 90 become 60 in
        /// all three. The lock asks for 24 bits per pixel, so each pixel is three bytes and rows
        /// are Stride bytes apart.
        /// </summary>
        public static unsafe void ConvertBitmapToGrayScale(Bitmap sourceBmp)
        {
            BitmapData sourceData = null;

            try
            {
                Rectangle rect = new Rectangle(0, 0, sourceBmp.Width, sourceBmp.Height);

                // lock them to acces byte data
                sourceData = sourceBmp.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                // sourrceData.Stride - size of row + padding

                // Get first row as pointer to first pixel
                byte* sourcePtr = (byte*)sourceData.Scan0.ToPointer();

                byte t;

                // sorce bitmap should be 24 bits per pixel (no alpha)

                // for each row ...
                for (int i = 0; i < sourceData.Height; i++)
                {
                    // for each pixel ...
                    for (int j = 0; j < sourceData.Width; j++)
                    {
                        t = (byte)((sourcePtr[0] + sourcePtr[1] + sourcePtr[2]) / 3);

                        sourcePtr[0] = t;
                        sourcePtr[1] = t;
                        sourcePtr[2] = t;

                        //color bitmap is 24 bits (3 bytes) per pixel
                        //so advance the pointer to the next pixel (3 bytes away)
                        sourcePtr = sourcePtr + 3;
                    }

                    //at the end of a row
                    //there will generally be a number of padding bytes
                    //and the stride will reflect this
                    //so advance the pointer by the padding of these bytes
                    //this will generally be zero
                    //but do this calculation to be safe
                    sourcePtr = sourcePtr + (sourceData.Stride - (sourceData.Width * 3));
                }
            }
            catch
            {
            }
            finally
            {
                // Errors while locking or writing are swallowed, but the finally block still
                // unlocks, which writes the changed bytes back into the bitmap.
                if (sourceData != null)
                {
                    sourceBmp.UnlockBits(sourceData);
                }
            }
        }

        /// <summary>
        /// Visits every pixel once and applies the first matching rule: an old-background pixel is
        /// swapped to the new background when asked, otherwise the colConv mode decides. Bytes are
        /// stored in B, G, R order, so the colours are compared channel by channel in that order.
        /// </summary>
        private static unsafe void ConvertBitmap(Bitmap sourceBmp, Color backColor, Color newBackColor,
                                                 int colConv, bool changeBackground)
        {
            BitmapData sourceData = null;

            try
            {
                Rectangle rect = new Rectangle(0, 0, sourceBmp.Width, sourceBmp.Height);

                // lock them to acces byte data
                sourceData = sourceBmp.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                // sourrceData.Stride - size of row + padding

                // Get first row as pointer to first pixel
                byte* sourcePtr = (byte*)sourceData.Scan0.ToPointer();

                byte t;
                // 1-black and white conversion
                // 2-gray scale conversion

                // sorce bitmap should be 24 bits per pixel (no alpha)

                // for each row ...
                //at the end of a row
                //there will generally be a number of padding bytes
                //and the stride will reflect this
                //so advance the pointer by the padding of these bytes
                for (int i = 0; i < sourceData.Height; i++)
                {
                    // for each pixel ...
                    for (int j = 0; j < sourceData.Width; j++)
                    {
                        if (sourcePtr[0] == backColor.B && sourcePtr[1] == backColor.G && sourcePtr[2] == backColor.R)
                        {
                            if (changeBackground)
                            {
                                sourcePtr[0] = newBackColor.B;
                                sourcePtr[1] = newBackColor.G;
                                sourcePtr[2] = newBackColor.R;
                            }
                        }
                        else if (colConv == (int)ColorConvMode.BlackAndWhite)
                        {
                            // Every pixel that is not the old background becomes black; with the
                            // background forced to white, this gives a two-tone image.
                            sourcePtr[0] = sourcePtr[1] = sourcePtr[2] = 0;
                        }
                        else if (colConv == (int)ColorConvMode.GrayScale)
                        {
                            // A pixel that already equals the new background colour is grayed from
                            // its inverted colour instead of its own.
                            if (changeBackground && sourcePtr[0] == newBackColor.B && sourcePtr[1] == newBackColor.G &&
                                sourcePtr[2] == newBackColor.R)
                            {
                                //gray value of the inverted color
                                t = (byte)(((255 - sourcePtr[0]) * 0.11) + ((255 - sourcePtr[1]) * 0.59) +
                                            ((255 - sourcePtr[2]) * 0.3));
                            }
                            else
                            {
                                // Luma weights applied to the B, G, R bytes. Example: B 100, G
                                // 200, R 50 gives 11 + 118 + 15 = 144.
                                t = (byte)((sourcePtr[0] * 0.11) + (sourcePtr[1] * 0.59) +
                                            (sourcePtr[2] * 0.3));
                            }

                            sourcePtr[0] = t;
                            sourcePtr[1] = t;
                            sourcePtr[2] = t;
                        }
                        else if (changeBackground && sourcePtr[0] == newBackColor.B && sourcePtr[1] == newBackColor.G &&
                                 sourcePtr[2] == newBackColor.R)
                        {
                            //Only invert colors if user set the background to another color
                            sourcePtr[0] = (byte)(255 - sourcePtr[0]);
                            sourcePtr[1] = (byte)(255 - sourcePtr[1]);
                            sourcePtr[2] = (byte)(255 - sourcePtr[2]);
                        }

                        //color bitmap is 24 bits (3 bytes) per pixel
                        //so advance the pointer to the next pixel (3 bytes away)
                        sourcePtr = sourcePtr + 3;
                    }
                    // Skips the row padding; for example, a width of 5 gives 15 bytes of pixels in
                    // a stride of 16, so one byte is skipped.
                    sourcePtr = sourcePtr + (sourceData.Stride - (sourceData.Width * 3));
                }
            }
            catch
            {
            }
            finally
            {
                if (sourceData != null)
                {
                    sourceBmp.UnlockBits(sourceData);
                }
            }
        }

        /// <summary>
        /// Kills every process named geplugin and ignores both per-process and enumeration
        /// failures, so the call never throws.
        /// </summary>
        private static void killgeProcess()
        {
            try
            {
                Process[] gePluginProcesses = Process.GetProcessesByName("geplugin");
                for (int i = gePluginProcesses.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        gePluginProcesses[i].Kill();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the short form of the path held in a MAX_PATH buffer; this is used below to keep
        /// spaces out of command-line arguments.
        /// </summary>
        private static string GetShortFile(string file)
        {
            var sb = new StringBuilder(MAX_PATH);
            GetShortPathName(file, sb, MAX_PATH);
            return sb.ToString();
        }

        /// <summary>
        /// Checks the interop file for the GE Plugin is the same version as the one in the registry
        /// </summary>
        [ComVisible(true)]
        public bool CE_CheckGEPluginDLLVersion()
        {
            try
            {
                // The plugin's class id is read from its ProgID key, and its InprocServer32
                // default value then gives the DLL path; a missing ProgID key means the plugin is
                // not registered, and the user is offered a download page.
                RegistryKey rkPluginKey = Registry.ClassesRoot.OpenSubKey(
                    "GEOptionsCoClass.GEOptionsCoClass" + "\\" + "CLSID");

                //the 32 bit dll will be registered

                if (rkPluginKey == null)
                {
                    DialogResult res = MessageBox.Show(
                        Functions.GetTranslatedMessage(502,
                                                       "Google Earth(TM) Plugin not installed.") + "\n" +
                        Functions.GetTranslatedMessage(503, "Do you want download it now?"),
                        Functions.GetTranslatedMessage(504, "Application not found"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);

                    if (res == DialogResult.Yes)
                    {
                        try
                        {
                            Process.Start("http://www.google.com/earth/download/ge/");
                        }
                        catch
                        {
                        }
                    }
                    return false;
                }

                string guid = (string)rkPluginKey.GetValue("");
                rkPluginKey.Close();

                // 32 bit dll registry
                rkPluginKey =
                    Registry.ClassesRoot.OpenSubKey(
                        "CLSID" + "\\" + guid + "\\" + "InprocServer32");

                if (rkPluginKey == null)
                {
                    MessageBox.Show("CLSID " + Functions.GetTranslatedMessage(505, "key of class") +
                                    " 'GEOptionsCoClass' " + Functions.GetTranslatedMessage(506, "not found."),
                                    Functions.GetTranslatedMessage(231, "CAD-Earth"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return false;
                }

                //geplugin.dll registered version
                string dllPath = GetShortFile((string)rkPluginKey.GetValue(""));

                // The installed DLL's file version is compared with the one recorded in
                // geversion.txt; a missing geversion.txt throws and ends in the error box with
                // false.
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(dllPath);
                string fileVer = fileVersion.FileVersion;
                rkPluginKey.Close();

                //interop dll in CAD-Earth directory
                string interopPath = GetShortFile(Functions.GetAppPath()) + "\\Interop.GEPlugin.dll";

                //check if current interop dll version  is different from GE installed version
                //overwrite Interop file dll if versions don't match
                string geVer = File.ReadAllText(Functions.GetAppPath() + "\\geversion.txt");

                // On a mismatch, TlbImp is started to rebuild Interop.GEPlugin.dll for x86 with
                // the strong-name key, and the new version is recorded at once; Process.Start does
                // not wait for TlbImp to finish.
                if (fileVer != geVer)
                {
                    string tlbImpPath = Functions.GetAppPath() + "\\TlbImp.exe";
                    string snkName = GetShortFile(Functions.GetAppPath() + "\\skeyapp.snk");
                    // Short paths are used because the arguments are joined with spaces and not
                    // quoted.
                    string tlbImpArgs = "/out:" + interopPath + " /namespace:GEPlugin /machine:X86 /keyfile:" + snkName +
                                   " " +
                                   dllPath;

                    ProcessStartInfo pi = new ProcessStartInfo(tlbImpPath, tlbImpArgs);


                    Process.Start(pi);
                    File.WriteAllText(Functions.GetAppPath() +
                                      "\\geversion.txt", fileVer);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(
                    Functions.GetTranslatedMessage(507, "Error checking Google Earth plugin:") + " " +
                    err.Message,
                    Functions.GetTranslatedMessage(231, "CAD-Earth"), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Displays the contents of the CAD-Earth Help for table of Contents
        /// </summary>
        /// 
        [ComVisible(true)]
        public void CE_DisplayHelpContents()
        {
            // Help is set up again and shown with a fresh invisible form as owner.
            Functions.InitHelp();
            System.Windows.Forms.Form frm = new frmInvisible();
            frm.BringToFront();
            Help.ShowHelp(frm,
                          Functions._helpProv.HelpNamespace, HelpNavigator.TableOfContents, "");
        }

        /// <summary>
        /// Opens a browser window to go to web Page URL
        /// </summary>
        ///
        [ComVisible(true)]
        public void CE_GoToWebPage(string URL)
        {
            try
            {
                // Any failure to open the address is ignored.
                Process.Start(URL);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the contact support form
        /// </summary>
        ///
        [ComVisible(true)]
        public void CE_ContactSupport(string cadVersion, int intHwnd)
        {
            // Support form built from the host version text, parented the same way as the option
            // dialogs; nothing is returned.
            frmSupport frm = new frmSupport(cadVersion);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }
        }

        /// <summary>
        /// Shows the request new feature form
        /// </summary>
        ///
        [ComVisible(true)]
        public void CE_RequestNewFeature(string cadVersion, int intHwnd)
        {
            // Feature request form, with the same parenting and no result.
            frmRequestFeature frm = new frmRequestFeature(cadVersion);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }
        }

        /// <summary>
        /// Displays a dialog with the the Information about the ShowGE Plugin
        /// </summary>
        [ComVisible(true)]
        public void CE_About()
        {
            // Shown modally with no owner and no license check.
            frmAbout frm = new frmAbout();
            frm.BringToFront();
            frm.ShowDialog();
        }

        public static string CEFeatureToString(CEFeature ceF)
        {
            // Basic is translated; every other feature returns the fixed text Plus.
            if (ceF == CEFeature.Basic)
            {
                return Functions.GetTranslatedMessage(508, "Basic");
            }
            return "Plus";
        }

        private bool CheckLicense(CryptoLicense license, CEFeature feature, int intHwnd)
        {
            // Passes straight through for a valid non-evaluation license that has the feature;
            // otherwise it shows the license status dialog and, on OK, reloads the license from
            // storage and checks again.
            if (!IsEvaluationLicense(license) && license.Status == LicenseStatus.Valid &&
                license.IsFeaturePresent(
                    (int)feature, false))
            {
                return true;
            }
            else
            {
                frmLicenseStatus frm = new frmLicenseStatus(license, (int)feature);
                frm.ProductName = CEProductNames.MAINPRODUCTNAME + " " + CEFeatureToString(feature);

                // The purchase page depends on GetLang, and Spanish gets its own page.
                if (GetLang() == "es")
                {
                    frm.PurchaseURL = "http://www." + CEProductNames.MAINPRODUCTLNAME + ".com/es/comprar";
                }
                else
                {
                    frm.PurchaseURL = "http://www." + CEProductNames.MAINPRODUCTLNAME + ".com/buy-now";
                }

                frm.Init_KeyOne();

                // The wrapper is always created here, and it is top-most when there is no host
                // window.
                Form frmPar = new frmWrapper();

                if (intHwnd == -1)
                {
                    frmPar.TopMost = true;
                    frmPar.BringToFront();
                    frmPar.Show();
                }
                else
                {
                    frmPar.Show(GetAcadWindow(intHwnd));
                }

                frmPar.Visible = false;

                DialogResult result = frm.ShowDialog(frmPar);

                frmPar.Close();

                // Closing the dialog with any result other than OK or Cancel also ends in false.
                if (result == DialogResult.OK)
                {
                    license.Load();

                    if (license.Status == LicenseStatus.Valid &&
                        license.IsFeaturePresent((int)feature, false))
                    {
                        return true;
                    }
                    return false;
                }
                else if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// This method will return 1 if the license check fails or returns a expired demo
        /// </summary>
        [ComVisible(true)]
        public int CE_IsEvaluationDemo()
        {
            // Returns 1 exactly when IsEvaluationLicense holds for the shared license, whether or
            // not the evaluation has expired.
            if (IsEvaluationLicense(_license))
            {
                return 1;
            }
            return 0;
        }

        public static bool IsEvaluationLicense(CryptoLicense license)
        {
            // An evaluation license whose MaxUsageDays equals 365 does not count as evaluation
            // here.
            return license.IsEvaluationLicense() && !(_license.MaxUsageDays == 365);
        }

        public bool CheckLicense(CEFeature csf, int intHwnd)
        {
            // Evaluation license: passes without a dialog unless it has expired or _modalForm is
            // set. Valid non-evaluation license: passes if the feature is present, otherwise the
            // dialog opens. Non-evaluation license that is not valid: fails with no dialog.
            // Example: a valid Basic license asked for Plus opens the dialog, and if that still
            // fails the not-authorized warning follows.
            bool res = false;

            //if running eval license go right ahead, unless expired
            if (IsEvaluationLicense(_license))
            {
                if (_license.IsEvaluationExpired() || _modalForm == true)
                {
                    res = this.CheckLicense(_license, csf, intHwnd);
                }
                else
                {
                    res = true;
                }
            }
            else
            {
                if (_license.Status == LicenseStatus.Valid)
                {
                    if (!_license.IsFeaturePresent((int)csf, false))
                    {
                        res = this.CheckLicense(_license, csf, intHwnd);
                    }
                    else
                    {
                        res = true;
                    }
                }
            }

            //license is not for evaluation and it's not valid
            if (!res && !IsEvaluationLicense(_license) && _license.Status == LicenseStatus.Valid)
            {
                // The not-authorized warning appears only for a valid non-evaluation license that
                // still lacks the feature.
                string productName = CEProductNames.MAINPRODUCTNAME + " " + CEFeatureToString(csf);
                MessageBox.Show(productName + " " + Functions.GetTranslatedMessage(509,
                                                                              "module is not authorized. Function not available."), "CAD-Earth",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            // A deactivated license gets its own warning, whatever the result above.
            if ((int)_license.Status == (int)LicenseStatus.Deactivated)
            {
                MessageBox.Show(CEProductNames.MAINPRODUCTNAME +
                                Functions.GetTranslatedMessage(510,
                                                               " license has been deactivated. Function not available."),
                                "CAD-Earth",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return res;
        }

        [ComVisible(true)]
        public void CE_LicenseManager(int intHwnd)
        {
            LicForm frm = null;

            try
            {
                // The using block disposes the form after it closes; any exception is reported
                // through Functions.ShowErrorMessage instead of reaching the host.
                using (frm = new LicForm())
                {
                    if (intHwnd == -1)
                    {
                        frm.TopMost = true;
                        frm.BringToFront();
                        frm.ShowDialog();
                    }
                    else
                    {
                        Form frmPar = new frmWrapper();
                        frmPar.Show(GetAcadWindow(intHwnd));
                        frmPar.Visible = false;
                        frm.ShowDialog(frmPar);
                        frmPar.Close();
                    }
                }
            }
            catch (Exception err)
            {
                Functions.ShowErrorMessage(Functions.GetTranslatedMessage(387, "Error in License Manager."),
                                           err.Message, frm);
            }
        }

        public bool ValidMessage(string IDMsg)
        {
            // Reads ntFile.txt lines of the form "ID flag" and stops at the first line whose first
            // word equals IDMsg; only a flag of 0 makes the message invalid. A missing file, an
            // unknown ID or a read error leaves the result true. Example: "42 0" makes 42 invalid,
            // while "42 1" or a bare "42" keeps it valid.
            bool res = true;
            bool msgFound = false;
            try
            {
                FileStream fs = new FileStream(Functions.GetAppPath() + "\\ntFile.txt", FileMode.Open,
                                               FileAccess.Read);
                StreamReader sr = new StreamReader(fs);

                string readLine;
                string[] arrLine;

                while (!msgFound && (readLine = sr.ReadLine()) != null)
                {
                    arrLine = readLine.Split(' ');
                    if (IDMsg == arrLine[0])
                    {
                        msgFound = true;
                        if (arrLine.Length > 1 && arrLine[1] == "0")
                        {
                            res = false;
                        }
                    }
                }
                fs.Close();
                sr.Close();
            }
            catch
            {
            }

            return res;
        }

        [ComVisible(true)]
        public void CE_CheckForWebMessage(int intHwnd)
        {
            // Fetches the newest alert ID for the current language and shows frmNotification
            // unless ValidMessage rejects that ID; every failure, including no network or a
            // database error, is silent.
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    return;
                }

                bool demo = (CE_IsEvaluationDemo() == 1);

                string notificationsTable;

                if (GetLang() == "es")
                {
                    notificationsTable = "notificationsES";
                }
                else
                {
                    notificationsTable = "notifications";
                }

                // Spanish reads notificationsES; rows are ordered by descending ID, so Rows[0] is
                // the latest alert.
                string queryString = "SELECT ID FROM " + notificationsTable + " WITH(NOLOCK) WHERE alert='True' ORDER BY ID DESC";

                SqlDataAdapter sda;

                // Evaluation licenses query through the demo connection string and also pass demo
                // to the form.
                if (demo)
                {
                    sda = new SqlDataAdapter(queryString,
                                             new SqlConnection(Connection.conStringDemo()));
                }
                else
                {
                    sda = new SqlDataAdapter(queryString, new SqlConnection(Connection.conString()));
                }

                DataSet ds = new DataSet();
                sda.Fill(ds);

                if (ds.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    string IDMsg = dr["id"].ToString();

                    if (ValidMessage(IDMsg))
                    {
                        frmNotification frm = new frmNotification(demo, notificationsTable);
                        if (intHwnd == -1)
                        {
                            frm.TopMost = true;
                            frm.BringToFront();
                            frm.ShowDialog();
                        }
                        else
                        {
                            Form frmPar = new frmWrapper();
                            frmPar.Show(GetAcadWindow(intHwnd));
                            frmPar.Visible = false;
                            frm.ShowDialog(frmPar);
                            frmPar.Close();
                        }
                    }
                }
            }
            catch
            {
                return;
            }
        }

        private string FormatKey(string key, int len, string separator)
        {

            // Inserts separator after every len characters except the last. Example: "ABCDEFGHIJ"
            // with 4 and "-" gives "ABCD-EFGH-IJ", and "ABCDEFGH" gives "ABCD-EFGH" with no
            // trailing dash.
            string newKey = "";

            for (int i = 0; i < key.Length; i++)
            {
                newKey += key[i];
                if ((i + 1) % len == 0 && i != key.Length - 1)
                {
                    newKey += separator;
                }
            }

            return newKey;
        }

        public string CE_Key64To32(string key)
        {

            // Converts the key through the license library and groups the result in fours with
            // dashes.
            return this.FormatKey(Interface._license.Base64StringToBase32String(key), 4, "-");
        }

        public string CE_Key32To64(string key)
        {

            // Any dashes in the converted result are removed, giving an ungrouped key.
            return Interface._license.Base32StringToBase64String(key).Replace("-", "");
        }

        public static IWin32Window GetAcadWindow(int intHwnd)
        {
            // Wraps a raw host window handle so it can own Windows Forms dialogs; the int is
            // widened to an IntPtr.
            return new WindowWrapper(new IntPtr(intHwnd));
        }

        public void SelectGridDatum()
        {
            // Shows the datum picker with -1 as its handle and no owner; the chosen datum is not
            // read back here.
            frmSelectGridDatum frmDatum = new frmSelectGridDatum(-1);
            frmDatum.ShowDialog();
        }

        [ComVisible(true)]
        public void CE_InitCE()
        {
            // Repeats the constructor's setup for hosts that call it on load, but sets
            // CurrentCulture to en-US so that numbers format and parse with a dot, as in "1.5";
            // the language files are loaded only if they are not already present.
            Functions.InitHelp();

            //when CAD-Earth loads set new license
            if (!Interface._license.Load())
            {
                Interface._license.LicenseCode =
                    "YOUR-EVALUATION-LICENSE-CODE";
                Interface._license.Save();
            }

            //when CAD-Earth is initialized, set Culture info to avoid conversion errors
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");


            //when CAD-Earth loads, load the message dictionaries
            if (Interface._messageDoc == null && File.Exists(Functions.GetAppPath() + "\\application.lng"))
            {
                try
                {
                    Interface._messageDoc = new XmlDocument();
                    Interface._messageDoc.Load(
                        Functions.GetAppPath() + "\\application.lng");
                }
                catch
                {
                    Interface._messageDoc = null;
                }
            }

            if (Interface._appMessageDoc == null && File.Exists(Functions.GetAppPath() + "\\appmessages.lng"))
            {
                try
                {
                    Interface._appMessageDoc = new XmlDocument();
                    Interface._appMessageDoc.Load(
                        Functions.GetAppPath() + "\\appmessages.lng");
                }
                catch
                {
                    Interface._appMessageDoc = null;
                }
            }
        }

        [ComVisible(true)]
        public int CE_IsNetWorkAvailable()
        {
            // Returns 1 when any network interface is up and 0 otherwise; this does not test
            // whether a particular server is reachable.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return 0;
            }

            return 1;
        }

        [ComVisible(true)]
        public string CE_GetTranslatedMessage(int messageID, string defaultString)
        {
            // Looks up //Messages/MSGID<id>/TranslatedMessage in appmessages.lng; for example, id
            // 494 reads //Messages/MSGID494/TranslatedMessage. A missing document or node gives
            // defaultString.
            if (Interface._appMessageDoc == null)
            {
                return defaultString;
            }

            string translatedString = "";

            try
            {
                XmlElement elem = _appMessageDoc.DocumentElement;
                XmlNode node = elem.SelectSingleNode(
                    "//Messages/MSGID" + messageID + "/TranslatedMessage");

                translatedString = node.InnerText;
            }
            catch
            {
                return defaultString;
            }

            return translatedString;
        }

        public static string GetLang()
        {
            // Returns the lang attribute of the Messages element: "en" when application.lng was
            // not loaded, and "" when the element or the attribute is missing.
            if (Interface._messageDoc == null)
            {
                return "en";
            }

            try
            {
                XmlElement elem = _messageDoc.DocumentElement;
                XmlNode node = elem.SelectSingleNode("//Messages");

                XmlAttribute attr = node.Attributes["lang"];
                return attr.Value;
            }
            catch
            {
                return "";
            }
        }

        [ComVisible(true)]
        public string CE_GetLang()
        {
            return GetLang();
        }


        public double[] CE_PMinMaxUTMCoords(double xMinUTM, double yMinUTM, double xMaxUTM,
            double yMaxUTM)
            //applies the datum UTM zone limits to the UTM coords coords in m_gpsGridParameters
        {
            // When the projected grid passes IsWGS84, the box is widened to the full zone:
            // latitudes come from the corners and longitudes from the zone's central meridian ±3
            // degrees, and both are converted back to drawing units. Example: OriginLongitude -3
            // gives corners at longitude -6 and 0. Other grids return the input unchanged.
            CheckUTMGPS();

            double newMinX = 0;
            double newMinY = 0;
            double newMaxX = 0;
            double newMaxY = 0;

            if (Functions.IsWGS84(m_gpsGridParameters.Id))
            {
                double minLon = 0;
                double minLat = 0;
                double maxLon = 0;
                double maxLat = 0;

                //convert from CAD-Earth UTM to LongLat
                this.UTMtoLL(xMinUTM, yMinUTM, ref minLon, ref minLat);
                this.UTMtoLL(xMaxUTM, yMaxUTM, ref maxLon, ref maxLat);

                //All object is in the UTM zone limits with extra overlap to create 
                //single UTM envelope
                this.WGS84toUTM(m_gpsGridParameters.OriginLongitude - 3, minLat, ref newMinX,
                    ref newMinY);
                this.WGS84toUTM(m_gpsGridParameters.OriginLongitude + 3, maxLat, ref newMaxX,
                    ref newMaxY);
            }
            else
            {
                newMinX = xMinUTM;
                newMinY = yMinUTM;
                newMaxX = xMaxUTM;
                newMaxY = yMaxUTM;
            }

            double[] utmRes = new double[4];

            utmRes[0] = newMinX;
            utmRes[1] = newMinY;
            utmRes[2] = newMaxX;
            utmRes[3] = newMaxY;

            return utmRes;
        }

        public string CE_FormatNumber(double number, string format, int totalLength)
        {
            // Formats with the current culture and pads on the left with spaces; for example,
            // 3.14159 with "0.00" and 8 gives "    3.14". Longer results are returned uncut.
            string strNum = number.ToString(format);

            if (strNum.Length < totalLength)
            {
                strNum = strNum.PadLeft(totalLength);
            }
            return strNum;
        }

        public double[] CE_ReadWorldFile(string wFileName)
        {
            // Splits the file on CR, LF and tab, skipping the empty entries that a CR LF pair
            // leaves, and parses the first six entries as the six
            // world-file parameters; a missing file, fewer than six entries or any unparseable
            // entry returns null. Parsing uses the current culture.
            double[] geoParams = new double[6];

            if (!File.Exists(wFileName))
            {
                return null;
            }
            string wFileContent = File.ReadAllText(wFileName);
            char[] chars = new char[3] { '\r', '\n', '\t' };
            string[] textParams = wFileContent.Split(chars, StringSplitOptions.RemoveEmptyEntries);

            if (textParams.Length == 0 || textParams.Length < 6)
            {
                return null;
            }

            double res;
            for (int i = 0; i < 6; i++)
            {
                if (!Double.TryParse(textParams[i].Trim(), out res))
                {
                    return null;
                }
                geoParams[i] = res;
            }

            return geoParams;
        }

        public string[] CE_SelectFilenames(string title, string filter, int multiSelect)
        {
            // Returns every chosen path (only one when multiSelect is not 1), or null on cancel;
            // FilterIndex 1 selects the first filter pair.
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = title;
            fileDialog.FileName = "";
            fileDialog.Multiselect = ((multiSelect == 1) ? true : false);
            fileDialog.Filter = filter;
            fileDialog.FilterIndex = 1;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return fileDialog.FileNames;
            }

            return null;
        }

        [ComVisible(true)]
        public string CE_InsertGeoreferencedImage(string dwgFilePath, int intHwnd)
        {
            if (!CheckLicense(CEFeature.Basic, intHwnd))
            {
                return "";
            }

            // intHwnd is also handed to the form itself, in addition to being used for parenting.
            frmInsertGeoreferencedImage frm = new frmInsertGeoreferencedImage(dwgFilePath, intHwnd);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }

        /// <summary>
        /// Returns the absolute path of a file specified as a a relative path from a reference file's path
        /// </summary>
        public string CE_AbsolutePathFromRelPath(string relPath, string refPath)
        {
            return Functions.AbsolutePathFromRelPath(relPath, refPath);
        }

        /// <summary>
        /// Returns a path relative to the directory of a reference file
        /// </summary>
        public string CE_RelativePathFromAbsPath(string absPath, string refPath)
        {
            return Functions.RelativePathFromAbsPath(absPath, refPath);
        }

        
        
        public int CE_SetGeoRefDWGFrm(int intHwnd)
        {
            // Starts a georeference session: a new form replaces any previous one, and the handle
            // is stored for CE_ShowGeoRefDWGfrm. The later georeference calls return 0 or null
            // when this has not run or the form has been disposed.
            _frmGeoRefDWG = new frmGeoRefDWG();
            _intHwnd = intHwnd;
            return 1;
        }

        public int CE_AddGeoRefDWGPol(int colorIndex, object objCoords)
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            // Coordinates arrive from the host as a flat double array, and the result of
            // AddPolygon decides between 1 and 0.
            double[] dCoords = (double[])objCoords;

            if (_frmGeoRefDWG.AddPolygon(colorIndex, dCoords))
            {
                return 1;
            }
            return 0;
        }

        public int CE_GeoRefDWGPolInsPt(double x, double y)
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            // The insertion point is passed to the form unchanged and the call always reports 1
            // once the form exists.
            _frmGeoRefDWG.SetInsertionPoint(x, y);

            return 1;
        }

        public int CE_ShowGeoRefDWGfrm()
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            // Uses the handle stored by CE_SetGeoRefDWGFrm rather than taking one as an argument.
            if (_intHwnd == -1)
            {
                _frmGeoRefDWG.TopMost = true;
                _frmGeoRefDWG.BringToFront();
                _frmGeoRefDWG.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(_intHwnd));
                frmPar.Visible = false;
                _frmGeoRefDWG.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (_frmGeoRefDWG.DialogResult == DialogResult.OK)
            {
                return 1;
            }
            return 0;
        }

        public int CE_LoadGeoRefDWGFrm()
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            // The form is shown and then hidden at once, with Top set just below the primary
            // screen's height, so it gets created without staying visible.
            _frmGeoRefDWG.StartPosition = FormStartPosition.Manual;
            Rectangle screenRectangle = Screen.PrimaryScreen.Bounds;
            _frmGeoRefDWG.Top = screenRectangle.Height + 1;
            _frmGeoRefDWG.WindowState = FormWindowState.Maximized;
            _frmGeoRefDWG.Show();
            _frmGeoRefDWG.Visible = false;

            return 1;
        }

        public int CE_CloseGeoRefDWGFrm()
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            _frmGeoRefDWG.Close();
            return 1;
        }

        public double[] CE_GetGeoRefDWGparams()
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return null;
            }
            // Returns whatever GeoRefParams the form currently holds.
            return _frmGeoRefDWG.GeoRefParams;
        }

        public int CE_SetGeoRefDWGScale(double scale)
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            // The scale is stored on the form unchanged.
            _frmGeoRefDWG.ScaleObj = scale;
            return 1;
        }

        public double[] CE_ShowEditGeoparamsFrm(int intHwnd)
        {

            // The form is created once and kept, using the intHwnd of the first call; OK returns
            // GetGeoRefParams and anything else returns null.
            if (_frmEditGeoparams == null)
            {
                _frmEditGeoparams = new frmEditGeoRefParams(intHwnd);
            }

            if (intHwnd == -1)
            {
                _frmEditGeoparams.TopMost = true;
                _frmEditGeoparams.BringToFront();
                _frmEditGeoparams.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                _frmEditGeoparams.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (_frmEditGeoparams.DialogResult == DialogResult.OK)
            {
                return _frmEditGeoparams.GetGeoRefParams();
            }
            return null;
        }

        public int CE_SetEditGeoparamsFrmParams(object vals)
        {
            if (_frmEditGeoparams == null || _frmEditGeoparams.IsDisposed)
            {
                return 0;
            }

            double[] doubleVals = (double[])vals;

            // At least five values are needed, the same layout CE_SetGeoRefParams uses; fewer
            // return 0 and leave the form unchanged.
            if (doubleVals.Length < 5)
            {
                return 0;
            }

            _frmEditGeoparams.SetGeoRefParams(doubleVals);
            return 1;
        }

        public double[] CE_GetEditGeoparamsFrmParams()
        {
            if (_frmEditGeoparams == null || _frmEditGeoparams.IsDisposed)
            {
                return null;
            }

            // Reads the form's current parameters without showing it.
            return _frmEditGeoparams.GetGeoRefParams();
        }

        public int CE_SetGeoRefParams(object lstGeoparams)
        {
            if (lstGeoparams == null)
            {
                return 0;
            }

            // Expects [origin x, origin y, theta, scale, datum] and sets the transform that every
            // conversion reads; the pivot _ptScale is the origin itself, so scaling and rotation
            // happen about it. The datum, cast to int, is loaded into the projected grid. Null or
            // fewer than five values return 0 and keep the old transform.
            double[] doubleLst = (double[])lstGeoparams;

            if (doubleLst.Length < 5)
            {
                return 0;
            }

            this._vecOrigin = new CVectorXY(doubleLst[0], doubleLst[1]);
            this._ptScale = this._vecOrigin.AsPoint();
            this._theta = doubleLst[2];
            this._scaleFactor = doubleLst[3];
            this._gpsDatum = (int)doubleLst[4];

            CreateObjects();
            m_gpsGridParameters.LoadFromId(this._gpsDatum);
            _utmGrid = m_gpsGridParameters;

            return 1;
        }

        public double[] CE_DWGtoUTM(double xUTM, double yUTM)
        {
            double[] res = new double[2];

            // The forward steps match UTMtoLL before projection: shift by the origin, scale, then
            // rotate about _ptScale, and the grid point is returned; the inverse of CE_UTMtoDWG.
            // Example: origin (500000, 4000000), scale 2 and theta 0 turn (10, 20) into
            // (500020, 4000040).
            CPointXY tempPt = new CPointXY(xUTM, yUTM);
            tempPt += _vecOrigin;

            if (_scaleFactor != 1)
            {
                tempPt = _ptScale + (tempPt - _ptScale) * _scaleFactor; //apply scale
            }

            if (_theta != 0)
            {
                tempPt = _ptScale + (tempPt - _ptScale).Rotate(_theta); //apply rotation
            }

            res[0] = tempPt.X;
            res[1] = tempPt.Y;

            return res;
        }

        public double[] CE_UTMtoDWG(double xUTM, double yUTM)
        {
            double[] res = new double[2];

            // Inverse transform without projection: undo the rotation, undo the scale, then
            // subtract the origin. Example: origin (500000, 4000000), scale 2 and theta 0 turn
            // (500020, 4000040) into (10, 20).
            CPointXY tempPt = new CPointXY(xUTM, yUTM);

            if (_theta != 0)
            {
                tempPt = _ptScale + (tempPt - _ptScale).Rotate(-_theta); //apply back rotation
            }
            if (_scaleFactor != 1)
            {
                tempPt = _ptScale + (tempPt - _ptScale) / _scaleFactor; //apply back scale
            }

            tempPt -= _vecOrigin;



            res[0] = tempPt.X;
            res[1] = tempPt.Y;

            return res;
        }
        public int CE_ShowGeoRefObjs(object lstGeoparams, int zoomToPolygon)
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return 0;
            }

            // Passes the geoparameters to the map form to draw the placed polygons; zoomToPolygon
            // 1 also zooms to them.
            double[] doubleLst = (double[])lstGeoparams;

            if (doubleLst.Length < 5)
            {
                return 0;
            }

            _frmGeoRefDWG.ShowGeoRefPolygons(doubleLst, (zoomToPolygon == 1) ? true : false);
            return 1;
        }

        public void CE_SetEditGeoparamsFrm()
        {
            // Replaces any stored edit form with a new one built with -1 as its handle.
            this._frmEditGeoparams = new frmEditGeoRefParams(-1);
        }

        public string CE_ShowGeoRefPtsFrm(int intHwnd)
        {
            // The form is kept between calls: OK returns LispString, otherwise a pending pick
            // returns SelectFirstPt or SelectSecondPt; CE_SetFirstPtCoords and
            // CE_SetSecondPtCoords pass coordinates into this same kept form.
            if (_frmGeoRefPts == null || _frmGeoRefPts.IsDisposed)
            {
                _frmGeoRefPts = new frmGeoRefDwgPts();
            }

            if (intHwnd == -1)
            {
                _frmGeoRefPts.TopMost = true;
                _frmGeoRefPts.BringToFront();
                _frmGeoRefPts.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                _frmGeoRefPts.ShowDialog(frmPar);
                frmPar.Close();
            }

            if (_frmGeoRefPts.DialogResult == DialogResult.OK)
            {
                return _frmGeoRefPts.LispString;
            }

            if (_frmGeoRefPts.FormAction == FormAction.SelectFirstPt)
            {
                return "SelectFirstPt";
            }

            if (_frmGeoRefPts.FormAction == FormAction.SelectSecondPt)
            {
                return "SelectSecondPt";
            }

            return "";
        }

        public int CE_SetGeoRefPtsFrmVisible()
        {
            if (_frmGeoRefPts == null || _frmGeoRefPts.IsDisposed)
            {
                return 0;
            }

            // Makes the kept points form visible again without showing it modally.
            _frmGeoRefPts.Visible = true;
            return 1;
        }

        public int CE_CloseGeoRefPtsFrm()
        {
            if (_frmGeoRefPts == null || _frmGeoRefPts.IsDisposed)
            {
                return 0;
            }
            _frmGeoRefPts.Close();
            return 1;
        }

        public int CE_SetFirstPtCoords(double x, double y)
        {
            if (_frmGeoRefPts == null || _frmGeoRefPts.IsDisposed)
            {
                return 0;
            }

            _frmGeoRefPts.SetFirstPtCoords(x, y);
            return 1;
        }

        public int CE_SetSecondPtCoords(double x, double y)
        {
            if (_frmGeoRefPts == null || _frmGeoRefPts.IsDisposed)
            {
                return 0;
            }

            _frmGeoRefPts.SetSecondPtCoords(x, y);
            return 1;
        }

        public double[] CE_ShowGeoRefObjsFrm(int intHwnd)
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return null;
            }

            // Builds a dialog on top of the existing georeference form; OK returns its Geoparams
            // and anything else returns null.
            frmGeoRefDwgObjs frm = new frmGeoRefDwgObjs(_frmGeoRefDWG);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }
            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.Geoparams;
            }
            return null;
        }

        public double[] CE_ShowGeoRefCoordFrm(int intHwnd)
        {
            // Does not depend on the georeference session: a fresh coordinate dialog is built on
            // each call and returns GetGeoparams on OK.
            frmGeoRefDWGCoord frm = new frmGeoRefDWGCoord(intHwnd);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }
            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.GetGeoparams();
            }
            return null;
        }

        public double[] CE_GetPolygonImage(int zoomLevel, string fileName, int convertToGrayScale,
                                           string imageFormat, double marginPercent)
        {
            // Only null is checked here; the image work is done by the form's GetPolygonImage with
            // the same arguments.
            if (_frmGeoRefDWG == null)
            {
                return null;
            }

            return _frmGeoRefDWG.GetPolygonImage(zoomLevel,
                                                 fileName, convertToGrayScale, imageFormat, marginPercent);
        }

        public void CE_SupportChat(int intHwnd)
        {

            // Opens a fixed support page through CE_GoToWebPage; intHwnd is not read.
            CE_GoToWebPage("http://www.support.example/chat/chat.html");
        }

        public int CE_SetProviderImageMode(int serviceProvider, int imageMode)
        {
            if (_frmGeoRefDWG == null)
            {
                return 0;
            }

            ServiceProvider prov;

            // 0 to 3 select a ServiceProvider, and 0 to 2 an ImageMode (0 Satellite, 1 Map, 2
            // Hybrid); any other code returns 0 without changing the form.
            if (serviceProvider == (int)ServiceProvider.Google)
            {
                prov = ServiceProvider.Google;
            }
            else if (serviceProvider == (int)ServiceProvider.Bing)
            {
                prov = ServiceProvider.Bing;
            }
            else if (serviceProvider == (int)ServiceProvider.Yahoo)
            {
                prov = ServiceProvider.Yahoo;
            }
            else if (serviceProvider == (int)ServiceProvider.Ovi)
            {
                prov = ServiceProvider.Ovi;
            }
            else
            {
                return 0;
            }

            ImageMode mode;

            if (imageMode == (int)ImageMode.Satellite)
            {
                mode = ImageMode.Satellite;
            }
            else if (imageMode == (int)ImageMode.Map)
            {
                mode = ImageMode.Map;
            }
            else if (imageMode == (int)ImageMode.Hybrid)
            {
                mode = ImageMode.Hybrid;
            }
            else
            {
                return 0;
            }

            _frmGeoRefDWG.SetProviderImageMode(prov, mode);
            return 1;
        }

        public string CE_GrabGeoImage(int intHwnd)
        {
            if (_frmGeoRefDWG == null || _frmGeoRefDWG.IsDisposed)
            {
                return "";
            }

            // The stored form is passed by reference to the grab dialog.
            frmGrabMapImage frm = new frmGrabMapImage(ref _frmGeoRefDWG);

            if (intHwnd == -1)
            {
                frm.TopMost = true;
                frm.BringToFront();
                frm.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                frm.ShowDialog(frmPar);
                frmPar.Close();
            }
            if (frm.DialogResult == DialogResult.OK)
            {
                return frm.LispString;
            }
            return "";
        }


        public int CE_CheckLicense(int feature, int intHwnd)
        {
            // 1 checks Basic and 2 checks Plus; any other code returns 0 without a license dialog.
            if (feature != 1 && feature != 2)
            {
                return 0;
            }

            if (feature == 1)
            {
                if (!CheckLicense(CEFeature.Basic, intHwnd))
                    return 0;
            }
            else
            {
                if (!CheckLicense(CEFeature.Plus, intHwnd))
                    return 0;
            }
            return 1;
        }

        public void CE_InitPtArray(int nrows, int ncols)
        {
            // Allocates an empty grid of point cells; any earlier grid and its points are dropped.
            _ptArray = new double[nrows, ncols][];
            return;
        }

        public int CE_AddPtArray(double x, double y, double z, int i, int j)
        {
            // Stores a fresh three-value array in cell [i, j], replacing any earlier point; an
            // index at or past the grid size, or a missing grid, gives 0.
            if (_ptArray != null && i < _ptArray.GetLength(0) && j < _ptArray.GetLength(1))
            {
                _ptArray[i, j] = new double[3];
                _ptArray[i, j][0] = x;
                _ptArray[i, j][1] = y;
                _ptArray[i, j][2] = z;
                return 1;
            }
            return 0;
        }

        public double[] CE_FindPtInArray(int i, int j)
        {
            if (_ptArray != null && i < _ptArray.GetLength(0) && j < _ptArray.GetLength(1))
            {
                // Returns the stored array itself, or null for an empty cell, an out-of-range
                // index or a missing grid.
                return _ptArray[i, j];
            }

            return null;
        }

        public void CE_InitLineHArray(int nrows, int ncols)
        {
            // Allocates an empty grid for horizontal segments and drops any earlier one.
            _lineHArray = new double[nrows, ncols][];
            return;
        }

        public int CE_AddLineHInArray(double x, double y, double z, double x1, double y1, double z1, int i, int j)
        {
            // Stores the segment's two endpoints as x, y, z, x1, y1, z1 in cell [i, j], replacing
            // any earlier segment.
            if (_lineHArray != null && i < _lineHArray.GetLength(0) && j < _lineHArray.GetLength(1))
            {
                _lineHArray[i, j] = new double[6];

                _lineHArray[i, j][0] = x;
                _lineHArray[i, j][1] = y;
                _lineHArray[i, j][2] = z;
                _lineHArray[i, j][3] = x1;
                _lineHArray[i, j][4] = y1;
                _lineHArray[i, j][5] = z1;

                return 1;
            }
            return 0;
        }

        public int CE_LineHExistsInArray(int i, int j)
        {
            // Returns 1 only when the grid exists, the index is in range and the cell has been
            // written.
            if (_lineHArray != null && i < _lineHArray.GetLength(0) && j < _lineHArray.GetLength(1))
            {
                if (_lineHArray[i, j] != null)
                {
                    return 1;
                }
                return 0;
            }
            return 0;
        }

        public double[] CE_FindLineHInArray(int i, int j)
        {
            if (_lineHArray != null && i < _lineHArray.GetLength(0) && j < _lineHArray.GetLength(1))
            {
                // Returns the six-value array itself, or null when the cell is empty or out of
                // range.
                return _lineHArray[i, j];
            }

            return null;
        }

        public void CE_InitLineVArray(int nrows, int ncols)
        {
            // Vertical segments use a separate grid that follows the same rules as the horizontal
            // one.
            this._lineVArray = new double[nrows, ncols][];
            return;
        }

        public int CE_AddLineVInArray(double x, double y, double z, double x1, double y1, double z1, int i, int j)
        {
            // Same six-value layout as the horizontal segments.
            if (this._lineVArray != null && i < this._lineVArray.GetLength(0) && j < this._lineVArray.GetLength(1))
            {
                this._lineVArray[i, j] = new double[6];
                this._lineVArray[i, j][0] = x;
                this._lineVArray[i, j][1] = y;
                this._lineVArray[i, j][2] = z;
                this._lineVArray[i, j][3] = x1;
                this._lineVArray[i, j][4] = y1;
                this._lineVArray[i, j][5] = z1;

                return 1;
            }

            return 0;
        }

        public int CE_LineVExistsInArray(int i, int j)
        {
            if (this._lineVArray != null && i < this._lineVArray.GetLength(0) && j < this._lineVArray.GetLength(1))
            {
                if (this._lineVArray[i, j] != null)
                {
                    return 1;
                }

                return 0;
            }

            return 0;
        }

        public double[] CE_FindLineVInArray(int i, int j)
        {
            if (this._lineVArray != null && i < this._lineVArray.GetLength(0) && j < this._lineVArray.GetLength(1))
            {
                return this._lineVArray[i, j];
            }

            return null;
        }

        public int CE_SetMeshClosedPolylineSelected()
        {
            // Sets the closed-polyline flag on the kept polygon form; returns 0 when the form was
            // never created.
            if (this.PolygonForm == null)
            {
                return 0;
            }

            this.PolygonForm.ClosedPolySelected = true;

            return 1;
        }

        public int CE_SetMeshOpenPolylineSelected()
        {
            // Returns 0 when the form is missing or disposed; otherwise it sets OpenPolySelected
            // on the form.
            if (this.PolygonForm == null || this.PolygonForm.IsDisposed)
            {
                return 0;
            }

            this.PolygonForm.OpenPolySelected = true;

            return 1;
        }

        public int CE_SetMeshRotation(double rotation)
        {
            if (this.PolygonForm == null || this.PolygonForm.IsDisposed)
            {
                return 0;
            }

            // The rotation is stored on the form unchanged, with no unit conversion here.
            this.PolygonForm.Rotation = rotation;

            return 1;
        }

        public int CE_SetMeshOriginPt(double x, double y)
        {
            if (this.PolygonForm == null || this.PolygonForm.IsDisposed)
            {
                return 0;
            }

            // The origin point is passed to the form as given.
            this.PolygonForm.SetMeshOriginPt(x, y);

            return 1;
        }

        public double[] CE_LoadGeoparamsFromFile()
        {
            // Reading and writing geoparameters is done by Functions; the host's object is cast to
            // a double array before saving.
            return Functions.LoadGeoRefParams();
        }

        public void CE_SaveGeoparamsToFile(object objgeoparams)
        {
            double[] geoparams = (double[])objgeoparams;
            Functions.SaveGeoRefParams(geoparams);
            return;
        }

        [ComVisible(true)]
        public void CE_NewKmlGEDoc(string docName)
        {
            // Starts a new KML document; the draw calls that follow append to it and
            // CE_WriteKmlFile writes it out, so this must run first.
            this._m_geKmlDom = new geDocument();
            this._m_geKmlDom.Name = docName;
        }

        [ComVisible(true)]
        public void CE_AddNewKmlGEStyle(
            string styleName, Int32 linR, Int32 linG, Int32 linB, int linA, double widthPixels)
        {
            // A shared line style of the document; the draw calls refer to it as "#" + styleName.
            geStyle geStl = new geStyle(styleName);

            geStl.LineStyle = new geLineStyle();
            geStl.LineStyle.Color = new geColor(linA, linR, linG, linB);
            geStl.LineStyle.Width = widthPixels;

            this._m_geKmlDom.Styles.Add(geStl);
        }

        [ComVisible(true)]
        public void CE_AddNewKmlPolygonGEStyle(
            string styleName, Int32 linR, Int32 linG, Int32 linB, int linA, double widthPixels,
            Int32 polR, Int32 polG, Int32 polB, int polA, Int32 fillPolygon, Int32 outlinePolygon)
        {
            // The outline takes the line colour and width, the inside the polygon colour; fill
            // and outline are drawn only when their flag is 1.
            geStyle geStl = new geStyle(styleName);

            geStl.LineStyle = new geLineStyle();
            geStl.LineStyle.Color = new geColor(linA, linR, linG, linB);
            geStl.LineStyle.Width = widthPixels;

            geStl.PolyStyle = new gePolyStyle();
            geStl.PolyStyle.Color = new geColor(polA, polR, polG, polB);
            geStl.PolyStyle.Fill = (fillPolygon == 1);
            geStl.PolyStyle.Outline = (outlinePolygon == 1);

            this._m_geKmlDom.Styles.Add(geStl);
        }

        [ComVisible(true)]
        public void CE_AddNewKmlPointGEStyle(
            string styleName, Int32 pointR, Int32 pointG, Int32 pointB, int pointA, double scale,
            Int32 pointTagR, Int32 pointTagG, Int32 pointTagB, Int32 pointTag, double scaleTag,
            string iconLink)
        {
            // The icon is the image at iconLink tinted with the point colour; the label (the
            // point's name) takes the tag colour, pointTag being its alpha, and scaleTag its size.
            geStyle geStl = new geStyle(styleName);

            geStl.IconStyle = new geIconStyle();
            geStl.IconStyle.Color = new geColor(pointA, pointR, pointG, pointB);
            geStl.IconStyle.Scale = scale;
            geStl.IconStyle.Icon = new geIcon(iconLink);

            geStl.LabelStyle = new geLabelStyle();
            geStl.LabelStyle.Color = new geColor(pointTag, pointTagR, pointTagG, pointTagB);
            geStl.LabelStyle.Scale = scaleTag;

            this._m_geKmlDom.Styles.Add(geStl);
        }

        [ComVisible(true)]
        public void CE_DrawKmlLineGE(
            object objCoord, string polygonName, string styleName)
        {
            //get GE lib
            if (!initGE())
            {
                return;
            }

            // The input pairs are drawing coordinates converted one by one through UTMtoLL, so the
            // array holds x, y pairs; for example, [x0, y0, x1, y1] gives two vertices.
            CheckUTMGPS();

            double[] coords = (double[])objCoord;

            gePlacemark gePlmrk = new gePlacemark();
            List<geCoordinates> geCoordsList = new List<geCoordinates>();

            int i;
            double longitude = 0;
            double latitude = 0;

            for (i = 0; i < coords.Length; i += 2)
            {
                //x & y in page units
                this.UTMtoLL(coords[i], coords[i + 1], ref longitude, ref latitude);
                geCoordsList.Add(new geCoordinates(new geAngle90((latitude)),
                                                   new geAngle180((longitude))));
            }

            geLineString geLineStr = new geLineString(geCoordsList);
            // Tessellate lets the line follow the terrain surface between vertices.
            geLineStr.Tessellate = true;

            gePlmrk.Geometry = geLineStr;

            // styleName refers to a style defined in the same document, so the URL is the style id
            // with a leading #.
            gePlmrk.StyleUrl = "#" + styleName;
            gePlmrk.Name = polygonName;

            this._m_geKmlDom.Features.Add(gePlmrk);
        }

        [ComVisible(true)]
        public void CE_DrawKmlPolygonGE(
            object objCoord, string polygonName, string styleName)
        {
            //get GE lib
            if (!initGE())
            {
                return;
            }

            CheckUTMGPS();

            double[] coords = (double[])objCoord;

            gePlacemark gePlmrk = new gePlacemark();
            List<geCoordinates> geCoordsList = new List<geCoordinates>();

            int i;
            double longitude = 0;
            double latitude = 0;

            for (i = 0; i < coords.Length; i += 2)
            {
                //x & y in page units
                this.UTMtoLL(coords[i], coords[i + 1], ref longitude, ref latitude);
                // Vertices here get an altitude of 0, unlike the line version; KML expects the
                // ring's first vertex to be repeated at the end, and this code uses the vertices
                // as given.
                geCoordsList.Add(new geCoordinates(new geAngle90((latitude)),
                                                   new geAngle180((longitude)), 0));
            }

            geLinearRing geLinRing = new geLinearRing(geCoordsList);
            geOuterBoundaryIs geOutB = new geOuterBoundaryIs(geLinRing);
            gePolygon gePoly = new gePolygon(geOutB);
            gePoly.Tessellate = true;

            gePlmrk.Geometry = gePoly;

            gePlmrk.StyleUrl = "#" + styleName;
            gePlmrk.Name = polygonName;

            this._m_geKmlDom.Features.Add(gePlmrk);
        }

        [ComVisible(true)]
        public void CE_DrawKmlPointGE(
            object objCoord, string pointName, string pointDescription, string styleName)
        {
            //get GE lib
            if (!initGE())
            {
                return;
            }

            CheckUTMGPS();

            double[] coords = (double[])objCoord;

            gePlacemark gePlmrk = new gePlacemark();

            double longitude = 0;
            double latitude = 0;

            //x & y in page units
            this.UTMtoLL(coords[0], coords[1], ref longitude, ref latitude);

            // Only the first x, y pair is read, and the placemark also carries a description.
            geCoordinates geCoord =
                new geCoordinates(new geAngle90(latitude),
                                  new geAngle180(longitude), 0);

            gePlmrk.Geometry = new gePoint(geCoord);

            gePlmrk.StyleUrl = "#" + styleName;
            gePlmrk.Name = pointName;
            gePlmrk.Description = pointDescription;

            this._m_geKmlDom.Features.Add(gePlmrk);
        }

        [ComVisible(true)]
        public void CE_DrawKmlImageGE(
            string imageFileName, string imageName, string description, double latNorth, double latSouth,
            double longEast, double longWest, int alfa, double rotation)
        {
            // The edges arrive already in degrees, so no conversion is made; the image keeps its
            // own colours (white) and alfa sets its transparency.
            geGroundOverlay geOverlay = new geGroundOverlay();

            geOverlay.Icon = new geIcon(imageFileName);
            geOverlay.Color = new geColor(alfa, 255, 255, 255);

            geLatLonBox geBox = new geLatLonBox(new geAngle90(latNorth), new geAngle90(latSouth),
                                                new geAngle180(longEast), new geAngle180(longWest));
            geBox.Rotation = rotation;

            geOverlay.LatLonBox = geBox;
            geOverlay.Name = imageName;
            geOverlay.Description = description;

            this._m_geKmlDom.Features.Add(geOverlay);
        }

        [ComVisible(true)]
        public void CE_WriteKmlFile(string fileName)
        {
            // Serializes the current document and overwrites fileName.
            geKML geRootKml = new geKML(this._m_geKmlDom);
            File.WriteAllBytes(fileName, geRootKml.ToKML());
        }

        [ComVisible(true)]
        public void CE_SetKmlView(
            double xUTM, double yUTM, double wView, double hView)
        {
            //get GE lib
            if (!initGE())
            {
                return;
            }

            // The camera is computed as in CE_SetViewUTM, but only its latitude, longitude and
            // altitude are kept, as a LookAt on the document.
            KmlCameraCoClass cam = this.GetKmlCamera(xUTM, yUTM, wView, hView);

            geLookAt geLookat =
                new geLookAt(new geAngle90(cam.getLatitude()), new geAngle180(cam.getLongitude()),
                             cam.getAltitude());

            geLookat.Altitude = cam.getAltitude();

            this._m_geKmlDom.LookAt = geLookat;
        }

        [ComVisible(true)]
        public void CE_StartGEApp(string kmlFileName)
        {
            try
            {
                string geExeFilePath;
                ProcessStartInfo procStartInfo = new ProcessStartInfo();

                // When no install path is found, the KML file itself is started, so the shell's
                // file association chooses the program.
                geExeFilePath = GetGEPath();

                if (geExeFilePath != string.Empty)
                {
                    procStartInfo.FileName = geExeFilePath;
                    procStartInfo.Arguments = kmlFileName;
                }
                else
                {
                    procStartInfo.FileName = kmlFileName;
                }
                Process.Start(procStartInfo);
            }
            catch
            {
                MessageBox.Show(Functions.GetTranslatedMessage(529,
                                                               "Google Earth application not found. Please download and install Google Earth from") +
                                " http://www.google.com/earth/download/ge/ ");
            }
        }


        [ComVisible(true)]
        public string CE_SelectGEPlacemark(string kmlFile, string frmTitle, int Poly,
                                           int OpenPoly, int ReadPoint, int CalcPolyElevations,
                                           int CalcPMElevations, int ElevationZero, int datum, int intHwnd)
        {
            // Any nonzero int becomes true; datum is not passed on to the tree form.
            bool poly = (Poly == 0) ? false : true;
            bool oPoly = (OpenPoly == 0) ? false : true;
            bool point = (ReadPoint == 0) ? false : true;
            bool elevPoly = (CalcPolyElevations == 0) ? false : true;
            bool elevP = (CalcPMElevations == 0) ? false : true;
            bool elZero = (ElevationZero == 0) ? false : true;
            frmKmlTree geKmlTree = new frmKmlTree(kmlFile, poly, oPoly, point, elevPoly, elevP, elZero, this);

            if (intHwnd == -1)
            {
                geKmlTree.TopMost = true;
                geKmlTree.BringToFront();
                geKmlTree.ShowDialog();
            }
            else
            {
                Form frmPar = new frmWrapper();
                frmPar.Show(GetAcadWindow(intHwnd));
                frmPar.Visible = false;
                geKmlTree.ShowDialog(frmPar);
                frmPar.Close();
            }

            // LispString is returned whatever the dialog result.
            return geKmlTree.LispString;
        }

        [ComVisible(true)]
        public string CE_GetDefaultGEKmlFileName()
        {
            string kmlFile = "";
            // The Pro key is tried first, then Plus; the path is KMLPath with myplaces.kml
            // appended, or empty when neither key exists.
            RegistryKey rkKmlKey = Registry.CurrentUser.OpenSubKey("Software\\Google\\Google Earth Pro");
            if (rkKmlKey != null)
            {
                kmlFile = ((string)rkKmlKey.GetValue("KMLPath")) + "\\myplaces.kml";
            }
            else
            {
                rkKmlKey = Registry.CurrentUser.OpenSubKey("Software\\Google\\Google Earth Plus");
                if (rkKmlKey != null)
                {
                    kmlFile = ((string)rkKmlKey.GetValue("KMLPath")) + "\\myplaces.kml";
                }
            }
            return kmlFile;
        }

        public string GetGEPath()
        {
            // Reads InstallLocation from the same two keys and adds a trailing backslash if it is
            // missing; it returns googleearth.exe in that folder when that file exists, otherwise
            // the client subfolder path without checking it, and empty when no location is stored.
            string geExeFilePath = "";
            object installPath = null;
            RegistryKey rkKmlKey = Registry.CurrentUser.OpenSubKey("Software\\Google\\Google Earth Pro");

            if (rkKmlKey != null)
            {
                installPath = rkKmlKey.GetValue("InstallLocation");
            }
            else
            {
                rkKmlKey = Registry.CurrentUser.OpenSubKey("Software\\Google\\Google Earth Plus");
                if (rkKmlKey != null)
                {
                    installPath = rkKmlKey.GetValue("InstallLocation");
                }
            }

            if (installPath != null)
            {
                geExeFilePath = (string)installPath;
                if (geExeFilePath.Substring(geExeFilePath.Length - 1, 1) != "\\")
                    geExeFilePath += "\\";
                if (File.Exists(geExeFilePath + "googleearth.exe"))
                    return geExeFilePath + "googleearth.exe";
                else
                    return geExeFilePath + "client\\googleearth.exe";
            }
            else
            {
                return geExeFilePath;
            }
        }

        [ComVisible(true)]
        public void CE_InitKmlDoc(string docName, string description)
        {
            // Same as CE_NewKmlGEDoc, plus a document description.
            CE_NewKmlGEDoc(docName);
            this._m_geKmlDom.Description = description;
        }

        /// <summary>
        /// The values match the feature numbers given to IsFeaturePresent and accepted by
        /// CE_CheckLicense: 1 Basic, 2 Plus.
        /// </summary>
        public enum CEFeature
        {
            Basic = 1,
            Plus = 2
        } ;

        /// <summary>
        /// The values 0, 1 and 2 are the colConv codes that CE_TakeScreenShot and ConvertBitmap
        /// receive.
        /// </summary>
        private enum ColorConvMode
        {
            None,
            BlackAndWhite,
            GrayScale
        } ;
    }
    #endregion
}
