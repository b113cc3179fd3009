/*
 * Stand-in for the core types of the outside GMap.NET library (the map control that
 * GMap.NET.WindowsForms ships; not served by any package registry): only the members this project
 * calls. The Web Mercator maths between latitude/longitude and world pixels (256-pixel tiles,
 * zoom z spanning 256 * 2^z pixels) is done for real. The tile servers of the providers (Google,
 * Bing, Yahoo, Ovi) cannot be reached here: GMaps draws every tile as a blank placeholder, a
 * plain colour for the image mode with the tile's provider, zoom and x/y written on it.
 */
using System;
using System.Drawing;

namespace GMap.NET
{
    /// <summary>
    /// A point on the earth in degrees.
    /// </summary>
    public struct PointLatLng
    {
        public double Lat;
        public double Lng;

        public PointLatLng(double lat, double lng)
        {
            this.Lat = lat;
            this.Lng = lng;
        }
    }

    /// <summary>
    /// A pixel position: in world pixels of one zoom level, in tiles, or in a control.
    /// </summary>
    public struct GPoint
    {
        public long X;
        public long Y;

        public GPoint(long x, long y)
        {
            this.X = x;
            this.Y = y;
        }
    }

    /// <summary>
    /// A latitude/longitude box given by its top-left corner, its width in longitude and its
    /// height in latitude.
    /// </summary>
    public struct RectLatLng
    {
        public double Lat;
        public double Lng;
        public double WidthLng;
        public double HeightLat;

        public static RectLatLng FromLTRB(double leftLng, double topLat, double rightLng, double bottomLat)
        {
            RectLatLng rect = new RectLatLng();
            rect.Lat = topLat;
            rect.Lng = leftLng;
            rect.WidthLng = rightLng - leftLng;
            rect.HeightLat = topLat - bottomLat;
            return rect;
        }
    }

    /// <summary>
    /// The map of a provider in one image mode.
    /// </summary>
    public enum MapType
    {
        GoogleMap,
        GoogleSatellite,
        GoogleHybrid,
        BingMap,
        BingSatellite,
        BingHybrid,
        YahooMap,
        YahooSatellite,
        YahooHybrid,
        OviMap,
        OviSatellite,
        OviHybrid
    }

    /// <summary>
    /// The Web Mercator projection of the tile maps: the world at zoom z is a square of
    /// 256 * 2^z pixels with (0, 0) at 180 W, 85.0511 N.
    /// </summary>
    public class MercatorProjection
    {
        private const double MaxLatitude = 85.05112878;

        public Size TileSize
        {
            get { return new Size(256, 256); }
        }

        /// <summary>
        /// The world pixel nearest to a point; latitudes beyond the Mercator limit are clipped.
        /// </summary>
        public GPoint FromLatLngToPixel(PointLatLng p, int zoom)
        {
            double size = 256.0 * Math.Pow(2, zoom);
            double lat = Math.Max(-MaxLatitude, Math.Min(MaxLatitude, p.Lat));
            double sinLat = Math.Sin(lat * Math.PI / 180);
            double x = (p.Lng + 180) / 360;
            double y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            return new GPoint((long)Math.Round(x * size), (long)Math.Round(y * size));
        }

        /// <summary>
        /// The point at the top-left corner of a world pixel.
        /// </summary>
        public PointLatLng FromPixelToLatLng(long x, long y, int zoom)
        {
            double size = 256.0 * Math.Pow(2, zoom);
            double lng = 360 * (x / size) - 180;
            double lat = 90 - 360 * Math.Atan(Math.Exp(-(0.5 - y / size) * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, lng);
        }
    }

    /// <summary>
    /// The tile source of the providers; every tile is a blank placeholder (see the file top).
    /// </summary>
    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        /// <summary>
        /// Draws tile pos (tile x, tile y) of a map at a zoom level into bounds.
        /// </summary>
        public void DrawTile(Graphics g, MapType type, GPoint pos, int zoom, Rectangle bounds)
        {
            string name = type.ToString();
            Color back = name.EndsWith("Satellite") ? Color.FromArgb(112, 122, 104)
                       : name.EndsWith("Hybrid") ? Color.FromArgb(148, 156, 136)
                       : Color.FromArgb(238, 234, 224);

            using (SolidBrush brush = new SolidBrush(back))
            using (Pen border = new Pen(Color.FromArgb(back.R - 40, back.G - 40, back.B - 40)))
            {
                g.FillRectangle(brush, bounds);
                g.DrawRectangle(border, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                g.DrawString(name + " " + zoom + "/" + pos.X + "/" + pos.Y, SystemFonts.DefaultFont,
                             Brushes.DimGray, bounds.X + 4, bounds.Y + 4);
            }
        }
    }
}
