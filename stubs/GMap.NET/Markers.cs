/*
 * Stand-in for the ready-made markers of the outside GMap.NET library
 * (GMap.NET.WindowsForms.Markers; not served by any package registry): only the marker this
 * project uses, drawn as a plain red pin whose tip is the marked point.
 */
using System.Drawing;

namespace GMap.NET.WindowsForms.Markers
{
    /// <summary>
    /// A red pin marker.
    /// </summary>
    public class GMapMarkerGoogleRed : GMapMarker
    {
        public GMapMarkerGoogleRed(PointLatLng position)
            : base(position)
        {
        }

        public override void OnRender(Graphics g)
        {
            Point p = this.LocalPosition;
            g.FillPolygon(Brushes.Red, new Point[] { p, new Point(p.X - 6, p.Y - 14), new Point(p.X + 6, p.Y - 14) });
            g.FillEllipse(Brushes.Red, p.X - 8, p.Y - 26, 16, 16);
            g.FillEllipse(Brushes.DarkRed, p.X - 3, p.Y - 21, 6, 6);
        }
    }
}
