/*
 * Stand-in for the WinForms map control of the outside GMap.NET library (GMap.NET.WindowsForms;
 * not served by any package registry): only the members this project calls. The control shows
 * the map around Position at an integer Zoom, with the overlays' polygons and markers drawn over
 * it; dragging with the right mouse button pans and the wheel zooms. Positions convert between
 * latitude/longitude and control pixels through the real Web Mercator maths of
 * MercatorProjection. The providers' tile servers cannot be reached here, so the map's tiles are
 * the blank placeholders that GMaps.DrawTile draws (see GMap.NET.cs).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GMap.NET.WindowsForms
{
    /// <summary>
    /// The map control.
    /// </summary>
    public class GMapControl : UserControl
    {
        private PointLatLng _position;
        private int _zoom = 2;
        private MapType _mapType = MapType.GoogleMap;
        private Point _dragStart;
        private GPoint _dragCenter;

        public GMapControl()
        {
            this.DoubleBuffered = true;
            this.MinZoom = 1;
            this.MaxZoom = 19;
            this.Overlays = new List<GMapOverlay>();
            this.Projection = new MercatorProjection();
        }

        public int MinZoom { get; set; }

        public int MaxZoom { get; set; }

        public List<GMapOverlay> Overlays { get; private set; }

        public MercatorProjection Projection { get; private set; }

        /// <summary>
        /// The point shown at the centre of the control.
        /// </summary>
        public PointLatLng Position
        {
            get { return _position; }
            set
            {
                _position = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The zoom level, kept between MinZoom and MaxZoom.
        /// </summary>
        public int Zoom
        {
            get { return _zoom; }
            set
            {
                _zoom = Math.Max(this.MinZoom, Math.Min(this.MaxZoom, value));
                this.Invalidate();
            }
        }

        public MapType MapType
        {
            get { return _mapType; }
            set
            {
                _mapType = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The world pixel at the control's top-left corner.
        /// </summary>
        private GPoint TopLeftPixel()
        {
            GPoint center = this.Projection.FromLatLngToPixel(_position, _zoom);
            return new GPoint(center.X - this.Width / 2, center.Y - this.Height / 2);
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            GPoint topLeft = this.TopLeftPixel();
            return this.Projection.FromPixelToLatLng(topLeft.X + x, topLeft.Y + y, _zoom);
        }

        public GPoint FromLatLngToLocal(PointLatLng point)
        {
            GPoint topLeft = this.TopLeftPixel();
            GPoint pixel = this.Projection.FromLatLngToPixel(point, _zoom);
            return new GPoint(pixel.X - topLeft.X, pixel.Y - topLeft.Y);
        }

        /// <summary>
        /// Centres the box and takes the highest zoom at which it fits in the control.
        /// </summary>
        public void SetZoomToFitRect(RectLatLng rect)
        {
            PointLatLng topLeft = new PointLatLng(rect.Lat, rect.Lng);
            PointLatLng bottomRight = new PointLatLng(rect.Lat - rect.HeightLat, rect.Lng + rect.WidthLng);
            int zoom = this.MaxZoom;
            GPoint a = this.Projection.FromLatLngToPixel(topLeft, zoom);
            GPoint b = this.Projection.FromLatLngToPixel(bottomRight, zoom);

            while (zoom > this.MinZoom && (b.X - a.X > this.Width || b.Y - a.Y > this.Height))
            {
                zoom--;
                a = this.Projection.FromLatLngToPixel(topLeft, zoom);
                b = this.Projection.FromLatLngToPixel(bottomRight, zoom);
            }
            _position = this.Projection.FromPixelToLatLng((a.X + b.X) / 2, (a.Y + b.Y) / 2, zoom);
            this.Zoom = zoom;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int tile = this.Projection.TileSize.Width;
            long tiles = 1L << _zoom;
            GPoint topLeft = this.TopLeftPixel();

            for (long ty = Math.Max(0, topLeft.Y / tile); ty <= Math.Min(tiles - 1, (topLeft.Y + this.Height) / tile); ty++)
            {
                for (long tx = Math.Max(0, topLeft.X / tile); tx <= Math.Min(tiles - 1, (topLeft.X + this.Width) / tile); tx++)
                {
                    Rectangle bounds = new Rectangle((int)(tx * tile - topLeft.X), (int)(ty * tile - topLeft.Y), tile, tile);
                    GMaps.Instance.DrawTile(e.Graphics, _mapType, new GPoint(tx, ty), _zoom, bounds);
                }
            }

            foreach (GMapOverlay overlay in this.Overlays)
            {
                foreach (GMapPolygon polygon in overlay.Polygons)
                {
                    if (polygon.Points.Count < 2)
                    {
                        continue;
                    }
                    Point[] points = polygon.Points.ConvertAll(p => this.ToPoint(this.FromLatLngToLocal(p))).ToArray();
                    if (polygon.Fill != null)
                    {
                        e.Graphics.FillPolygon(polygon.Fill, points);
                    }
                    e.Graphics.DrawPolygon(polygon.Stroke, points);
                }
                foreach (GMapMarker marker in overlay.Markers)
                {
                    marker.LocalPosition = this.ToPoint(this.FromLatLngToLocal(marker.Position));
                    marker.OnRender(e.Graphics);
                }
            }
        }

        private Point ToPoint(GPoint p)
        {
            return new Point((int)p.X, (int)p.Y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click gives the map the focus, which the mouse wheel's zoom goes to.
            this.Focus();
            _dragStart = e.Location;
            _dragCenter = this.Projection.FromLatLngToPixel(_position, _zoom);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.Position = this.Projection.FromPixelToLatLng(_dragCenter.X - (e.X - _dragStart.X),
                                                                  _dragCenter.Y - (e.Y - _dragStart.Y), _zoom);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.Zoom += Math.Sign(e.Delta);
            base.OnMouseWheel(e);
        }
    }

    /// <summary>
    /// A named layer of polygons and markers drawn over the map.
    /// </summary>
    public class GMapOverlay
    {
        public GMapOverlay(string id)
        {
            this.Id = id;
            this.Polygons = new List<GMapPolygon>();
            this.Markers = new List<GMapMarker>();
        }

        public string Id { get; private set; }

        public List<GMapPolygon> Polygons { get; private set; }

        public List<GMapMarker> Markers { get; private set; }
    }

    /// <summary>
    /// A closed shape through its points, outlined with Stroke and filled with Fill when set.
    /// </summary>
    public class GMapPolygon
    {
        public GMapPolygon(List<PointLatLng> points, string name)
        {
            this.Points = points;
            this.Name = name;
            this.Stroke = new Pen(Color.Black, 1);
        }

        public List<PointLatLng> Points { get; private set; }

        public string Name { get; private set; }

        public Pen Stroke { get; set; }

        public Brush Fill { get; set; }
    }

    /// <summary>
    /// A symbol at a point; the control sets LocalPosition, the point in control pixels, before
    /// OnRender.
    /// </summary>
    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng position)
        {
            this.Position = position;
        }

        public PointLatLng Position { get; set; }

        public Point LocalPosition { get; set; }

        public abstract void OnRender(Graphics g);
    }
}
