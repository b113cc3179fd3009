/*
 * Shows the drawing's polylines on a map so the user can place the drawing: Interface keeps one
 * instance for a whole georeference session and feeds it the polylines, the drawing point to
 * place, the drawing's unit scale and the map provider and mode. The coordinate system starts
 * as the saved GridDatum choice and can be changed through frmSelectGridDatum. A left click on
 * the map places the insertion point there, and the rotation box turns the drawing about it;
 * until a point is placed the polylines are drawn around the map centre. Accept turns the
 * placement into GeoRefParams, the five values CE_SetGeoRefParams takes, with
 * grid = origin + scale * R(rotation) * drawing. ShowGeoRefPolygons draws the polylines placed by
 * given parameters, and GetPolygonImage saves the map tiles under the placed polylines as an
 * image and returns where it lies in the drawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GpsToolkit;

namespace ZALBEZO
{
    /// <summary>
    /// Map dialog that georeferences the drawing by one placed point, a rotation and the drawing's
    /// unit scale.
    /// </summary>
    public class frmGeoRefDWG : Form
    {
        private IContainer components = null;
        private Panel pnlTop;
        private Panel pnlBottom;
        private Label lblGridTitle;
        private Label lblGrid;
        private Button btnSelectGrid;
        private Label lblRotation;
        private NumericTextBox ntxbRotation;
        private Label lblInsertionPoint;
        private GMapControl gMap;
        private Button btnAccept;
        private Button btnCancel;

        /// <summary>
        /// Drawing polylines as flat x, y pairs, with the colour each is drawn in.
        /// </summary>
        private List<double[]> _polylines = new List<double[]>();
        private List<Color> _colors = new List<Color>();
        private GMapOverlay _overlay = new GMapOverlay("polylines");
        /// <summary>
        /// Drawing point that is placed on the map, and where it is placed once _placed is true.
        /// </summary>
        private double _insX;
        private double _insY;
        private PointLatLng _insLatLng;
        private bool _placed;
        /// <summary>
        /// EPSG id of the grid loaded in _grid; 0 while no coordinate system is chosen.
        /// </summary>
        private int m_EPSG;
        private object _grid;
        private object _wgs84Grid;
        private GpsProjection _projection = new GpsProjection();
        private double[] _geoRefParams = null;
        private double _scaleObj = 1.0;

        public frmGeoRefDWG()
        {
            InitializeComponent();
            InitLanguage();

            GpsGridParameters wgs84 = new GpsGridParameters();
            wgs84.LoadFromId(4326);
            _wgs84Grid = wgs84;
            this.gMap.Overlays.Add(_overlay);

            LoadFormSettings();
        }

        /// <summary>
        /// Grid units per drawing unit, the scale written to GeoRefParams.
        /// </summary>
        public double ScaleObj
        {
            get { return _scaleObj; }
            set { _scaleObj = value; }
        }

        /// <summary>
        /// Origin x, origin y, rotation in radians, scale and EPSG id: set by Accept and by
        /// ShowGeoRefPolygons, null before.
        /// </summary>
        public double[] GeoRefParams
        {
            get { return _geoRefParams; }
        }

        /// <summary>
        /// Adds a polyline given as x, y pairs in drawing units; false when it has fewer than two
        /// points and is not kept.
        /// </summary>
        public bool AddPolygon(int colorIndex, double[] coords)
        {
            if (coords.Length < 4)
            {
                return false;
            }
            _polylines.Add(coords);
            _colors.Add(AciColor(colorIndex));
            return true;
        }

        public void SetInsertionPoint(double x, double y)
        {
            _insX = x;
            _insY = y;
        }

        public void SetProviderImageMode(ServiceProvider provider, ImageMode mode)
        {
            MapType[,] mapTypes = {
                { MapType.GoogleSatellite, MapType.GoogleMap, MapType.GoogleHybrid },
                { MapType.BingSatellite, MapType.BingMap, MapType.BingHybrid },
                { MapType.YahooSatellite, MapType.YahooMap, MapType.YahooHybrid },
                { MapType.OviSatellite, MapType.OviMap, MapType.OviHybrid } };

            this.gMap.MapType = mapTypes[(int)provider, (int)mode];
        }

        /// <summary>
        /// Places the polylines by geoparams (the GeoRefParams layout), keeps the parameters as
        /// GeoRefParams and, when zoom is true, fits the map to the polylines.
        /// </summary>
        public void ShowGeoRefPolygons(double[] geoparams, bool zoom)
        {
            if ((int)geoparams[4] != m_EPSG)
            {
                SetEPSG((int)geoparams[4], "");
            }
            _scaleObj = geoparams[3];
            double[] ins = DrawingToGrid(_insX, _insY, geoparams);
            _insLatLng = GridToLatLng(ins[0], ins[1]);
            _placed = true;
            _geoRefParams = (double[])geoparams.Clone();
            this.ntxbRotation.DoubleValue = geoparams[2] * 180 / Math.PI;
            RefreshPolygons();

            if (zoom && _polylines.Count > 0)
            {
                double minLat = double.MaxValue, minLng = double.MaxValue, maxLat = double.MinValue, maxLng = double.MinValue;
                foreach (GMapPolygon polygon in _overlay.Polygons)
                {
                    foreach (PointLatLng p in polygon.Points)
                    {
                        minLat = Math.Min(minLat, p.Lat);
                        maxLat = Math.Max(maxLat, p.Lat);
                        minLng = Math.Min(minLng, p.Lng);
                        maxLng = Math.Max(maxLng, p.Lng);
                    }
                }
                this.gMap.SetZoomToFitRect(RectLatLng.FromLTRB(minLng, maxLat, maxLng, minLat));
            }
        }

        /// <summary>
        /// Saves the map tiles at zoomLevel under the placed polylines, their extent grown on each
        /// side by marginPercent of its size, as a BMP, JPEG or TIFF file (grey when
        /// convertToGrayScale is 1). Returns, as CE_SaveDisplayedImage does, the image's
        /// bottom-left corner x0, y0 in drawing units, the length and angle of its bottom edge in
        /// the drawing, its pixel width and height and its horizontal resolution; null when
        /// nothing is placed.
        /// </summary>
        public double[] GetPolygonImage(int zoomLevel, string fileName, int convertToGrayScale,
                                        string imageFormat, double marginPercent)
        {
            if (_geoRefParams == null || _polylines.Count == 0)
            {
                return null;
            }

            Rectangle extent = PixelExtent(_geoRefParams, zoomLevel, marginPercent);
            int tile = this.gMap.Projection.TileSize.Width;
            Bitmap b = new Bitmap(extent.Width, extent.Height, PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(b))
            {
                for (int ty = (int)Math.Floor((double)extent.Top / tile); ty * tile < extent.Bottom; ty++)
                {
                    for (int tx = (int)Math.Floor((double)extent.Left / tile); tx * tile < extent.Right; tx++)
                    {
                        GMaps.Instance.DrawTile(g, this.gMap.MapType, new GPoint(tx, ty), zoomLevel,
                                                new Rectangle(tx * tile - extent.Left, ty * tile - extent.Top, tile, tile));
                    }
                }
            }

            if (convertToGrayScale == 1)
            {
                Interface.ConvertBitmapToGrayScale(b);
            }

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

            // The bottom corners of the image, from world pixels to the grid and then back to the
            // drawing.
            double[] p0 = PixelToDrawing(extent.Left, extent.Bottom, zoomLevel, _geoRefParams);
            double[] p1 = PixelToDrawing(extent.Right, extent.Bottom, zoomLevel, _geoRefParams);
            double dist = Math.Sqrt(Math.Pow(p1[0] - p0[0], 2) + Math.Pow(p1[1] - p0[1], 2));
            double theta = Math.Atan2(p1[1] - p0[1], p1[0] - p0[0]);

            double[] result = { p0[0], p0[1], dist, theta, b.Width, b.Height, b.HorizontalResolution };
            b.Dispose();
            return result;
        }

        /// <summary>
        /// World pixels at zoom covering the polylines placed by geoparams, grown on each side by
        /// marginPercent of the extent's width and height.
        /// </summary>
        private Rectangle PixelExtent(double[] geoparams, int zoom, double marginPercent)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;

            foreach (double[] coords in _polylines)
            {
                for (int i = 0; i + 1 < coords.Length; i += 2)
                {
                    double[] grid = DrawingToGrid(coords[i], coords[i + 1], geoparams);
                    GPoint p = this.gMap.Projection.FromLatLngToPixel(GridToLatLng(grid[0], grid[1]), zoom);
                    minX = Math.Min(minX, p.X);
                    maxX = Math.Max(maxX, p.X);
                    minY = Math.Min(minY, p.Y);
                    maxY = Math.Max(maxY, p.Y);
                }
            }

            double marginX = (maxX - minX) * marginPercent / 100;
            double marginY = (maxY - minY) * marginPercent / 100;
            return Rectangle.FromLTRB((int)Math.Floor(minX - marginX), (int)Math.Floor(minY - marginY),
                                      (int)Math.Ceiling(maxX + marginX), (int)Math.Ceiling(maxY + marginY));
        }

        private double[] PixelToDrawing(long x, long y, int zoom, double[] geoparams)
        {
            double[] grid = LatLngToGrid(this.gMap.Projection.FromPixelToLatLng(x, y, zoom));
            double cos = Math.Cos(geoparams[2]);
            double sin = Math.Sin(geoparams[2]);
            double dx = (grid[0] - geoparams[0]) / geoparams[3];
            double dy = (grid[1] - geoparams[1]) / geoparams[3];
            return new double[] { cos * dx + sin * dy, -sin * dx + cos * dy };
        }

        private static double[] DrawingToGrid(double x, double y, double[] geoparams)
        {
            double cos = Math.Cos(geoparams[2]);
            double sin = Math.Sin(geoparams[2]);
            return new double[] { geoparams[0] + geoparams[3] * (cos * x - sin * y),
                                  geoparams[1] + geoparams[3] * (sin * x + cos * y) };
        }

        private double[] LatLngToGrid(PointLatLng p)
        {
            _projection.Latitude = p.Lat;
            _projection.Longitude = p.Lng;
            _projection.TransformGrid(ref _wgs84Grid, ref _grid);
            return new double[] { _projection.Easting, _projection.Northing };
        }

        private PointLatLng GridToLatLng(double x, double y)
        {
            _projection.Easting = x;
            _projection.Northing = y;
            _projection.TransformGrid(ref _grid, ref _wgs84Grid);
            return new PointLatLng(_projection.Latitude, _projection.Longitude);
        }

        /// <summary>
        /// Parameters that put the insertion point at place, turned by the typed rotation and
        /// scaled by ScaleObj: origin = grid(place) - scale * R(rotation) * insertion point.
        /// </summary>
        private double[] PlacementParams(PointLatLng place)
        {
            double[] grid = LatLngToGrid(place);
            double theta = this.ntxbRotation.DoubleValue * Math.PI / 180;
            double[] turned = DrawingToGrid(_insX, _insY, new double[] { 0, 0, theta, _scaleObj });
            return new double[] { grid[0] - turned[0], grid[1] - turned[1], theta, _scaleObj, m_EPSG };
        }

        /// <summary>
        /// Redraws the marker of the placed point and, with a coordinate system, the polylines.
        /// </summary>
        private void RefreshPolygons()
        {
            _overlay.Polygons.Clear();
            _overlay.Markers.Clear();

            if (_placed)
            {
                _overlay.Markers.Add(new GMapMarkerGoogleRed(_insLatLng));
                this.lblInsertionPoint.Text = Functions.GetTranslatedMessage(775, "Insertion point:") + " " +
                                              _insLatLng.Lat.ToString("0.000000") + ", " + _insLatLng.Lng.ToString("0.000000");
            }

            if (m_EPSG != 0)
            {
                double[] geoparams = PlacementParams(_placed ? _insLatLng : this.gMap.Position);
                for (int i = 0; i < _polylines.Count; i++)
                {
                    List<PointLatLng> points = new List<PointLatLng>();
                    for (int j = 0; j + 1 < _polylines[i].Length; j += 2)
                    {
                        double[] grid = DrawingToGrid(_polylines[i][j], _polylines[i][j + 1], geoparams);
                        points.Add(GridToLatLng(grid[0], grid[1]));
                    }
                    GMapPolygon polygon = new GMapPolygon(points, "polyline" + i);
                    polygon.Stroke = new Pen(_colors[i], 2);
                    _overlay.Polygons.Add(polygon);
                }
            }
            this.gMap.Invalidate();
        }

        /// <summary>
        /// Loads the grid of an EPSG id (an unknown id throws) and shows it with its description.
        /// </summary>
        private void SetEPSG(int epsg, string description)
        {
            GpsGridParameters grid = new GpsGridParameters();
            grid.LoadFromId(epsg);
            _grid = grid;
            m_EPSG = epsg;
            this.lblGrid.Text = "EPSG " + epsg + "  " + description;
        }

        /// <summary>
        /// AutoCAD colour index to colour: 1-9 the standard colours (7, white on black, is drawn
        /// black on the map), 10-249 a hue every 15 degrees by tens with the last digit setting
        /// the shade (odd digits paler), 250-255 greys; anything else black.
        /// </summary>
        private static Color AciColor(int index)
        {
            Color[] standard = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue,
                                 Color.Magenta, Color.Black, Color.Gray, Color.Silver };
            if (index >= 0 && index <= 9)
            {
                return standard[index];
            }
            if (index >= 250 && index <= 255)
            {
                int grey = 51 + (index - 250) * 204 / 5;
                return Color.FromArgb(grey, grey, grey);
            }
            if (index < 10 || index > 255)
            {
                return Color.Black;
            }

            double hue = (index / 10 - 1) * 15 / 60.0;
            double value = new double[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[index % 10 / 2];
            double saturation = (index % 2 == 0) ? 1.0 : 0.5;
            double[] rgb = new double[3];
            for (int i = 0; i < 3; i++)
            {
                // Distance of the hue from the channel's peak (red 0, green 2, blue 4, in sixths).
                double d = Math.Abs((hue - 2 * i + 9) % 6 - 3);
                rgb[i] = value * (1 - saturation * Math.Max(0, Math.Min(1, d - 1)));
            }
            return Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }

        private void gMap_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _insLatLng = this.gMap.FromLocalToLatLng(e.X, e.Y);
            _placed = true;
            RefreshPolygons();
        }

        private void ntxbRotation_TextChanged(object sender, EventArgs e)
        {
            RefreshPolygons();
        }

        private void frmGeoRefDWG_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                RefreshPolygons();
            }
        }

        private void btnSelectGrid_Click(object sender, EventArgs e)
        {
            // The picker saves its choice as the GridDatum setting; cancelling keeps the grid.
            frmSelectGridDatum frm = new frmSelectGridDatum(-1);
            frm.ShowDialog(this);
            if (frm.DialogResult == DialogResult.OK)
            {
                SetEPSG(frm.m_EPSG, frm.m_countryName + ", " + frm.m_gridName);
                RefreshPolygons();
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (m_EPSG == 0)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(724, "Please select a coordinate system before closing this form."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!_placed)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(776, "Please click on the map where the insertion point lies before closing this form."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _geoRefParams = PlacementParams(_insLatLng);
            SaveFormSettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Keeps the map's view under the "GeoRefDWG" section.
        /// </summary>
        private void SaveFormSettings()
        {
            try
            {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                profile.SetValue("GeoRefDWG", "Latitude", this.gMap.Position.Lat);
                profile.SetValue("GeoRefDWG", "Longitude", this.gMap.Position.Lng);
                profile.SetValue("GeoRefDWG", "Zoom", this.gMap.Zoom);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The saved coordinate system first, then the map's view; the first missing or bad value
        /// ends the load.
        /// </summary>
        private void LoadFormSettings()
        {
            try
            {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                SetEPSG(int.Parse((string)profile.GetValue("GridDatum", "EPSG"), Interface._cInfoEnUS),
                        (string)profile.GetValue("GridDatum", "CountryName") + ", " + (string)profile.GetValue("GridDatum", "GridName"));
                this.gMap.Position = new PointLatLng(double.Parse((string)profile.GetValue("GeoRefDWG", "Latitude"), Interface._cInfoEnUS),
                                                     double.Parse((string)profile.GetValue("GeoRefDWG", "Longitude"), Interface._cInfoEnUS));
                this.gMap.Zoom = int.Parse((string)profile.GetValue("GeoRefDWG", "Zoom"), Interface._cInfoEnUS);
            }
            catch
            {
            }
        }

        private void InitLanguage()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(771, "Georeference drawing on map");
                this.lblGridTitle.Text = Functions.GetTranslatedMessage(772, "Coordinate system:");
                this.btnSelectGrid.Text = Functions.GetTranslatedMessage(112, "Select coordinate system...");
                this.lblRotation.Text = Functions.GetTranslatedMessage(773, "Rotation (degrees):");
                this.lblInsertionPoint.Text = Functions.GetTranslatedMessage(774, "Click on the map where the insertion point lies.");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblGridTitle = new System.Windows.Forms.Label();
            this.lblGrid = new System.Windows.Forms.Label();
            this.btnSelectGrid = new System.Windows.Forms.Button();
            this.lblRotation = new System.Windows.Forms.Label();
            this.ntxbRotation = new NumericTextBox();
            this.lblInsertionPoint = new System.Windows.Forms.Label();
            this.gMap = new GMap.NET.WindowsForms.GMapControl();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblGridTitle);
            this.pnlTop.Controls.Add(this.lblGrid);
            this.pnlTop.Controls.Add(this.btnSelectGrid);
            this.pnlTop.Controls.Add(this.lblRotation);
            this.pnlTop.Controls.Add(this.ntxbRotation);
            this.pnlTop.Controls.Add(this.lblInsertionPoint);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(784, 72);
            this.pnlTop.TabIndex = 0;
            // 
            // lblGridTitle
            // 
            this.lblGridTitle.Location = new System.Drawing.Point(8, 12);
            this.lblGridTitle.Name = "lblGridTitle";
            this.lblGridTitle.Size = new System.Drawing.Size(120, 18);
            this.lblGridTitle.TabIndex = 0;
            this.lblGridTitle.Text = "Coordinate system:";
            this.lblGridTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGrid
            // 
            this.lblGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGrid.AutoEllipsis = true;
            this.lblGrid.Location = new System.Drawing.Point(134, 12);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(434, 18);
            this.lblGrid.TabIndex = 1;
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSelectGrid
            // 
            this.btnSelectGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectGrid.Location = new System.Drawing.Point(576, 7);
            this.btnSelectGrid.Name = "btnSelectGrid";
            this.btnSelectGrid.Size = new System.Drawing.Size(198, 28);
            this.btnSelectGrid.TabIndex = 2;
            this.btnSelectGrid.Text = "Select coordinate system...";
            this.btnSelectGrid.UseVisualStyleBackColor = true;
            this.btnSelectGrid.Click += new System.EventHandler(this.btnSelectGrid_Click);
            // 
            // lblRotation
            // 
            this.lblRotation.Location = new System.Drawing.Point(8, 43);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(120, 18);
            this.lblRotation.TabIndex = 3;
            this.lblRotation.Text = "Rotation (degrees):";
            this.lblRotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbRotation
            // 
            this.ntxbRotation.AllowNegative = true;
            this.ntxbRotation.AllowZero = true;
            this.ntxbRotation.DecimalPlaces = ((uint)(6u));
            this.ntxbRotation.Format = "0.000000";
            this.ntxbRotation.Location = new System.Drawing.Point(134, 42);
            this.ntxbRotation.Name = "ntxbRotation";
            this.ntxbRotation.Size = new System.Drawing.Size(90, 20);
            this.ntxbRotation.TabIndex = 4;
            this.ntxbRotation.Text = "0.000000";
            this.ntxbRotation.TextChanged += new System.EventHandler(this.ntxbRotation_TextChanged);
            // 
            // lblInsertionPoint
            // 
            this.lblInsertionPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInsertionPoint.AutoEllipsis = true;
            this.lblInsertionPoint.Location = new System.Drawing.Point(240, 43);
            this.lblInsertionPoint.Name = "lblInsertionPoint";
            this.lblInsertionPoint.Size = new System.Drawing.Size(534, 18);
            this.lblInsertionPoint.TabIndex = 5;
            this.lblInsertionPoint.Text = "Click on the map where the insertion point lies.";
            this.lblInsertionPoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gMap
            // 
            this.gMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gMap.Location = new System.Drawing.Point(0, 72);
            this.gMap.Name = "gMap";
            this.gMap.Size = new System.Drawing.Size(784, 445);
            this.gMap.TabIndex = 1;
            this.gMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gMap_MouseClick);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnAccept);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 517);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(784, 44);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(604, 9);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(80, 26);
            this.btnAccept.TabIndex = 0;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(694, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmGeoRefDWG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.gMap);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "frmGeoRefDWG";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Georeference drawing on map";
            this.VisibleChanged += new System.EventHandler(this.frmGeoRefDWG_VisibleChanged);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
