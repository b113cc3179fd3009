/*
 * Stand-in for the globe plugin's interop assembly (Interop.GEPlugin, namespace GEPlugin), the COM
 * renderer that the page ge.html hosts and hands back to frmGE. It is not a renderer: it draws
 * nothing and holds only the members ZALBEZO.Interface calls, so that the code can run where the
 * plugin is not installed. The host tells it the view size with SetViewSize.
 *
 * View: the camera it is given looks straight down at a flat patch of ground centred on the
 * camera's latitude and longitude, north up (heading, tilt and roll are kept but do not change
 * the picture). The patch is 2 · altitude · tan(30°) metres wide (a 60° horizontal field of view)
 * and as high as the view's aspect gives; pixels are counted from the bottom left corner of the
 * view. Metres become degrees with 111320 m per degree of latitude, and 111320 · cos(camera
 * latitude) m per degree of longitude. hitTest misses (null) outside the view.
 *
 * Terrain: ground altitude in metres = 500 + 250 · sin(100 · latitude) · cos(100 · longitude),
 * angles in degrees; 0 everywhere while the terrain layer is turned off. Streaming is always at
 * 100 percent.
 */
using System;

namespace GEPlugin
{
    /// <summary>
    /// The plugin object as the page hands it back.
    /// </summary>
    public interface IGEPlugin
    {
        int ALTITUDE_RELATIVE_TO_GROUND { get; }
        int ALTITUDE_CLAMP_TO_GROUND { get; }
        int UNITS_PIXELS { get; }
        int HIT_TEST_GLOBE { get; }
        int HIT_TEST_TERRAIN { get; }
        string LAYER_TERRAIN { get; }

        IGEOptions getOptions();
        GEViewCoClass getView();
        GEGlobeCoClass getGlobe();
        GELayerRootCoClass getLayerRoot();
        int getStreamingPercent();
    }

    /// <summary>
    /// The plugin: keeps the view size, the camera and the terrain layer state.
    /// </summary>
    public class GEPluginCoClass : IGEPlugin
    {
        internal const double MetresPerDegree = 111320;

        internal double _viewWidth;
        internal double _viewHeight;
        internal KmlCameraCoClass _camera = new KmlCameraCoClass();
        internal bool _terrainVisible = true;
        private readonly GEOptionsCoClass _options = new GEOptionsCoClass();

        public GEPluginCoClass()
        {
            // Starts far above latitude 0, longitude 0.
            this._camera.setAltitude(10000000);
        }

        public int ALTITUDE_RELATIVE_TO_GROUND
        {
            get { return 1; }
        }

        public int ALTITUDE_CLAMP_TO_GROUND
        {
            get { return 0; }
        }

        public int UNITS_PIXELS
        {
            get { return 0; }
        }

        public int HIT_TEST_GLOBE
        {
            get { return 0; }
        }

        public int HIT_TEST_TERRAIN
        {
            get { return 1; }
        }

        public string LAYER_TERRAIN
        {
            get { return "TERRAIN"; }
        }

        /// <summary>
        /// Size of the page area the plugin draws in, in pixels.
        /// </summary>
        public void SetViewSize(double width, double height)
        {
            this._viewWidth = width;
            this._viewHeight = height;
        }

        public IGEOptions getOptions()
        {
            return this._options;
        }

        public GEViewCoClass getView()
        {
            return new GEViewCoClass(this);
        }

        public GEGlobeCoClass getGlobe()
        {
            return new GEGlobeCoClass(this);
        }

        public GELayerRootCoClass getLayerRoot()
        {
            return new GELayerRootCoClass(this);
        }

        public int getStreamingPercent()
        {
            return 100;
        }

        /// <summary>
        /// Ground metres per pixel of the current view.
        /// </summary>
        internal double MetresPerPixel()
        {
            return 2 * this._camera.getAltitude() * Math.Tan(Math.PI / 6) / this._viewWidth;
        }

        internal double MetresPerDegreeLon()
        {
            return MetresPerDegree * Math.Cos(this._camera.getLatitude() * Math.PI / 180);
        }

        internal double GroundAltitude(double latitude, double longitude)
        {
            if (!this._terrainVisible)
            {
                return 0;
            }
            return 500 + 250 * Math.Sin(100 * latitude * Math.PI / 180) * Math.Cos(100 * longitude * Math.PI / 180);
        }
    }

    public interface IGEOptions
    {
        void setUnitsFeetMiles(int feetMiles);
    }

    /// <summary>
    /// Display options; only the units choice is kept.
    /// </summary>
    public class GEOptionsCoClass : IGEOptions
    {
        private int _feetMiles;

        public void setUnitsFeetMiles(int feetMiles)
        {
            this._feetMiles = feetMiles;
        }
    }

    /// <summary>
    /// The view: camera copy and change, pixel to ground (hitTest) and ground to pixel (project).
    /// </summary>
    public class GEViewCoClass
    {
        private readonly GEPluginCoClass _ge;

        internal GEViewCoClass(GEPluginCoClass ge)
        {
            this._ge = ge;
        }

        public KmlCameraCoClass copyAsCamera(int altitudeMode)
        {
            return this._ge._camera.Copy();
        }

        public void setAbstractView(KmlCameraCoClass view)
        {
            this._ge._camera = view.Copy();
        }

        /// <summary>
        /// The ground point under pixel (x, y); the altitude is 0 for HIT_TEST_GLOBE and the terrain
        /// for HIT_TEST_TERRAIN.
        /// </summary>
        public GEHitTestResultCoClass hitTest(float x, ushort xUnits, float y, ushort yUnits, ushort mode)
        {
            if (x < 0 || y < 0 || x > this._ge._viewWidth || y > this._ge._viewHeight)
            {
                return null;
            }

            double mpp = this._ge.MetresPerPixel();
            double lat = this._ge._camera.getLatitude() +
                         (y - this._ge._viewHeight / 2) * mpp / GEPluginCoClass.MetresPerDegree;
            double lon = this._ge._camera.getLongitude() +
                         (x - this._ge._viewWidth / 2) * mpp / this._ge.MetresPerDegreeLon();
            double alt = (mode == this._ge.HIT_TEST_TERRAIN) ? this._ge.GroundAltitude(lat, lon) : 0;

            return new GEHitTestResultCoClass(lat, lon, alt);
        }

        /// <summary>
        /// The pixel where a ground point appears.
        /// </summary>
        public KmlVec2CoClass project(double lat, double lng, double alt, int altitudeMode)
        {
            double mpp = this._ge.MetresPerPixel();
            double x = this._ge._viewWidth / 2 +
                       (lng - this._ge._camera.getLongitude()) * this._ge.MetresPerDegreeLon() / mpp;
            double y = this._ge._viewHeight / 2 +
                       (lat - this._ge._camera.getLatitude()) * GEPluginCoClass.MetresPerDegree / mpp;

            return new KmlVec2CoClass(x, y);
        }
    }

    public class GEGlobeCoClass
    {
        private readonly GEPluginCoClass _ge;

        internal GEGlobeCoClass(GEPluginCoClass ge)
        {
            this._ge = ge;
        }

        public double getGroundAltitude(double lat, double lon)
        {
            return this._ge.GroundAltitude(lat, lon);
        }
    }

    public class GELayerRootCoClass
    {
        private readonly GEPluginCoClass _ge;

        internal GELayerRootCoClass(GEPluginCoClass ge)
        {
            this._ge = ge;
        }

        /// <summary>
        /// Only the terrain layer exists; a nonzero visibility turns it on.
        /// </summary>
        public void enableLayerById(string id, int visibility)
        {
            if (id == this._ge.LAYER_TERRAIN)
            {
                this._ge._terrainVisible = visibility != 0;
            }
        }
    }

    /// <summary>
    /// A camera: position (degrees, metres) and orientation (degrees).
    /// </summary>
    public class KmlCameraCoClass
    {
        private double _latitude;
        private double _longitude;
        private double _altitude;
        private double _heading;
        private double _tilt;
        private double _roll;

        public double getLatitude() { return this._latitude; }
        public void setLatitude(double latitude) { this._latitude = latitude; }
        public double getLongitude() { return this._longitude; }
        public void setLongitude(double longitude) { this._longitude = longitude; }
        public double getAltitude() { return this._altitude; }
        public void setAltitude(double altitude) { this._altitude = altitude; }
        public double getHeading() { return this._heading; }
        public void setHeading(double heading) { this._heading = heading; }
        public double getTilt() { return this._tilt; }
        public void setTilt(double tilt) { this._tilt = tilt; }
        public double getRoll() { return this._roll; }
        public void setRoll(double roll) { this._roll = roll; }

        internal KmlCameraCoClass Copy()
        {
            return (KmlCameraCoClass)this.MemberwiseClone();
        }
    }

    public class GEHitTestResultCoClass
    {
        private readonly double _latitude;
        private readonly double _longitude;
        private readonly double _altitude;

        internal GEHitTestResultCoClass(double latitude, double longitude, double altitude)
        {
            this._latitude = latitude;
            this._longitude = longitude;
            this._altitude = altitude;
        }

        public double getLatitude() { return this._latitude; }
        public double getLongitude() { return this._longitude; }
        public double getAltitude() { return this._altitude; }
    }

    public class KmlVec2CoClass
    {
        private readonly double _x;
        private readonly double _y;

        internal KmlVec2CoClass(double x, double y)
        {
            this._x = x;
            this._y = y;
        }

        public double getX() { return this._x; }
        public double getY() { return this._y; }
    }
}
