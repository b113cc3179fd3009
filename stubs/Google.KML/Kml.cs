/*
 * Stand-in for the Google.KML library (namespace Google.KML), which is not served here: a small
 * KML 2.2 writer with only the classes and members ZALBEZO uses. A geKML wraps one geDocument
 * and ToKML returns the whole file as UTF-8 bytes. Elements are written in the order the KML 2.2
 * schema gives; numbers use the invariant culture, coordinates are "longitude,latitude[,altitude]"
 * tuples, and colours are the KML hex form aabbggrr.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// The kml root element around one document.
    /// </summary>
    public class geKML
    {
        private readonly geDocument _document;

        public geKML(geDocument document)
        {
            this._document = document;
        }

        public byte[] ToKML()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;

            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter w = XmlWriter.Create(ms, settings))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("kml", Kml.Ns);
                    this._document.Write(w);
                    w.WriteEndElement();
                    w.WriteEndDocument();
                }
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// Writing helpers shared by the classes.
    /// </summary>
    internal static class Kml
    {
        public const string Ns = "http://www.opengis.net/kml/2.2";

        public static string Num(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void Element(XmlWriter w, string name, string value)
        {
            if (value != null)
            {
                w.WriteElementString(name, Ns, value);
            }
        }

        public static void Coordinates(XmlWriter w, IEnumerable<geCoordinates> coords)
        {
            List<string> tuples = new List<string>();
            foreach (geCoordinates c in coords)
            {
                tuples.Add(c.ToString());
            }
            w.WriteElementString("coordinates", Ns, string.Join(" ", tuples));
        }
    }

    /// <summary>
    /// A latitude in degrees.
    /// </summary>
    public class geAngle90
    {
        public geAngle90(double value)
        {
            this.Value = value;
        }

        public double Value { get; set; }
    }

    /// <summary>
    /// A longitude in degrees.
    /// </summary>
    public class geAngle180
    {
        public geAngle180(double value)
        {
            this.Value = value;
        }

        public double Value { get; set; }
    }

    /// <summary>
    /// One position; the altitude, in metres, is written only when given.
    /// </summary>
    public class geCoordinates
    {
        public geCoordinates(geAngle90 latitude, geAngle180 longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public geCoordinates(geAngle90 latitude, geAngle180 longitude, double altitude)
            : this(latitude, longitude)
        {
            this.Altitude = altitude;
        }

        public geAngle90 Latitude { get; set; }
        public geAngle180 Longitude { get; set; }
        public double? Altitude { get; set; }

        public override string ToString()
        {
            string s = Kml.Num(this.Longitude.Value) + "," + Kml.Num(this.Latitude.Value);
            return this.Altitude.HasValue ? s + "," + Kml.Num(this.Altitude.Value) : s;
        }
    }

    /// <summary>
    /// KML colour: alpha, red, green and blue from 0 to 255, written as aabbggrr.
    /// </summary>
    public class geColor
    {
        public geColor(int alpha, int red, int green, int blue)
        {
            this.A = alpha;
            this.R = red;
            this.G = green;
            this.B = blue;
        }

        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        public override string ToString()
        {
            return this.A.ToString("x2") + this.B.ToString("x2") + this.G.ToString("x2") + this.R.ToString("x2");
        }
    }

    public class geLookAt
    {
        /// <summary>
        /// Looks at a point from range metres away.
        /// </summary>
        public geLookAt(geAngle90 latitude, geAngle180 longitude, double range)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Range = range;
        }

        public geAngle90 Latitude { get; set; }
        public geAngle180 Longitude { get; set; }
        public double Altitude { get; set; }
        public double Range { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("LookAt", Kml.Ns);
            Kml.Element(w, "longitude", Kml.Num(this.Longitude.Value));
            Kml.Element(w, "latitude", Kml.Num(this.Latitude.Value));
            Kml.Element(w, "altitude", Kml.Num(this.Altitude));
            Kml.Element(w, "range", Kml.Num(this.Range));
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Common part of documents, placemarks and overlays.
    /// </summary>
    public abstract class geFeature
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public geLookAt LookAt { get; set; }
        /// <summary>
        /// Reference to a shared style, "#" followed by the style id.
        /// </summary>
        public string StyleUrl { get; set; }

        internal abstract void Write(XmlWriter w);

        /// <summary>
        /// Opens the element and writes the feature's own children.
        /// </summary>
        protected void WriteFeatureStart(XmlWriter w, string element)
        {
            w.WriteStartElement(element, Kml.Ns);
            Kml.Element(w, "name", this.Name);
            Kml.Element(w, "description", this.Description);
            if (this.LookAt != null)
            {
                this.LookAt.Write(w);
            }
            Kml.Element(w, "styleUrl", this.StyleUrl);
        }
    }

    /// <summary>
    /// The document: shared styles first, then its features in the order added.
    /// </summary>
    public class geDocument : geFeature
    {
        public List<geStyle> Styles { get; } = new List<geStyle>();
        public List<geFeature> Features { get; } = new List<geFeature>();

        internal override void Write(XmlWriter w)
        {
            this.WriteFeatureStart(w, "Document");
            foreach (geStyle style in this.Styles)
            {
                style.Write(w);
            }
            foreach (geFeature feature in this.Features)
            {
                feature.Write(w);
            }
            w.WriteEndElement();
        }
    }

    public class gePlacemark : geFeature
    {
        public geGeometry Geometry { get; set; }

        internal override void Write(XmlWriter w)
        {
            this.WriteFeatureStart(w, "Placemark");
            if (this.Geometry != null)
            {
                this.Geometry.Write(w);
            }
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// An image laid on the ground inside a latitude/longitude box.
    /// </summary>
    public class geGroundOverlay : geFeature
    {
        /// <summary>
        /// Colour the image is mixed with; its alpha sets the transparency.
        /// </summary>
        public geColor Color { get; set; }
        public geIcon Icon { get; set; }
        public geLatLonBox LatLonBox { get; set; }

        internal override void Write(XmlWriter w)
        {
            this.WriteFeatureStart(w, "GroundOverlay");
            if (this.Color != null)
            {
                Kml.Element(w, "color", this.Color.ToString());
            }
            if (this.Icon != null)
            {
                this.Icon.Write(w);
            }
            if (this.LatLonBox != null)
            {
                this.LatLonBox.Write(w);
            }
            w.WriteEndElement();
        }
    }

    public class geLatLonBox
    {
        public geLatLonBox(geAngle90 north, geAngle90 south, geAngle180 east, geAngle180 west)
        {
            this.North = north;
            this.South = south;
            this.East = east;
            this.West = west;
        }

        public geAngle90 North { get; set; }
        public geAngle90 South { get; set; }
        public geAngle180 East { get; set; }
        public geAngle180 West { get; set; }
        /// <summary>
        /// Counter-clockwise rotation of the box about its centre, in degrees.
        /// </summary>
        public double Rotation { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("LatLonBox", Kml.Ns);
            Kml.Element(w, "north", Kml.Num(this.North.Value));
            Kml.Element(w, "south", Kml.Num(this.South.Value));
            Kml.Element(w, "east", Kml.Num(this.East.Value));
            Kml.Element(w, "west", Kml.Num(this.West.Value));
            Kml.Element(w, "rotation", Kml.Num(this.Rotation));
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// A link to an image file or address.
    /// </summary>
    public class geIcon
    {
        public geIcon(string href)
        {
            this.Href = href;
        }

        public string Href { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Icon", Kml.Ns);
            Kml.Element(w, "href", this.Href);
            w.WriteEndElement();
        }
    }

    public abstract class geGeometry
    {
        internal abstract void Write(XmlWriter w);
    }

    public class gePoint : geGeometry
    {
        public gePoint(geCoordinates coordinates)
        {
            this.Coordinates = coordinates;
        }

        public geCoordinates Coordinates { get; set; }

        internal override void Write(XmlWriter w)
        {
            w.WriteStartElement("Point", Kml.Ns);
            Kml.Coordinates(w, new[] { this.Coordinates });
            w.WriteEndElement();
        }
    }

    public class geLineString : geGeometry
    {
        public geLineString(List<geCoordinates> coordinates)
        {
            this.Coordinates = coordinates;
        }

        public List<geCoordinates> Coordinates { get; set; }
        /// <summary>
        /// When true the line follows the ground between its vertices.
        /// </summary>
        public bool Tessellate { get; set; }

        internal override void Write(XmlWriter w)
        {
            w.WriteStartElement("LineString", Kml.Ns);
            Kml.Element(w, "tessellate", this.Tessellate ? "1" : "0");
            Kml.Coordinates(w, this.Coordinates);
            w.WriteEndElement();
        }
    }

    public class geLinearRing
    {
        public geLinearRing(List<geCoordinates> coordinates)
        {
            this.Coordinates = coordinates;
        }

        public List<geCoordinates> Coordinates { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("LinearRing", Kml.Ns);
            Kml.Coordinates(w, this.Coordinates);
            w.WriteEndElement();
        }
    }

    public class geOuterBoundaryIs
    {
        public geOuterBoundaryIs(geLinearRing linearRing)
        {
            this.LinearRing = linearRing;
        }

        public geLinearRing LinearRing { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("outerBoundaryIs", Kml.Ns);
            this.LinearRing.Write(w);
            w.WriteEndElement();
        }
    }

    public class gePolygon : geGeometry
    {
        public gePolygon(geOuterBoundaryIs outerBoundaryIs)
        {
            this.OuterBoundaryIs = outerBoundaryIs;
        }

        public geOuterBoundaryIs OuterBoundaryIs { get; set; }
        public bool Tessellate { get; set; }

        internal override void Write(XmlWriter w)
        {
            w.WriteStartElement("Polygon", Kml.Ns);
            Kml.Element(w, "tessellate", this.Tessellate ? "1" : "0");
            this.OuterBoundaryIs.Write(w);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// A shared style that features refer to by "#" + Id; only the parts that are set are
    /// written.
    /// </summary>
    public class geStyle
    {
        public geStyle(string id)
        {
            this.Id = id;
        }

        public string Id { get; set; }
        public geIconStyle IconStyle { get; set; }
        public geLabelStyle LabelStyle { get; set; }
        public geLineStyle LineStyle { get; set; }
        public gePolyStyle PolyStyle { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Style", Kml.Ns);
            w.WriteAttributeString("id", this.Id);
            if (this.IconStyle != null)
            {
                w.WriteStartElement("IconStyle", Kml.Ns);
                Kml.Element(w, "color", this.IconStyle.Color.ToString());
                Kml.Element(w, "scale", Kml.Num(this.IconStyle.Scale));
                if (this.IconStyle.Icon != null)
                {
                    this.IconStyle.Icon.Write(w);
                }
                w.WriteEndElement();
            }
            if (this.LabelStyle != null)
            {
                w.WriteStartElement("LabelStyle", Kml.Ns);
                Kml.Element(w, "color", this.LabelStyle.Color.ToString());
                Kml.Element(w, "scale", Kml.Num(this.LabelStyle.Scale));
                w.WriteEndElement();
            }
            if (this.LineStyle != null)
            {
                w.WriteStartElement("LineStyle", Kml.Ns);
                Kml.Element(w, "color", this.LineStyle.Color.ToString());
                Kml.Element(w, "width", Kml.Num(this.LineStyle.Width));
                w.WriteEndElement();
            }
            if (this.PolyStyle != null)
            {
                w.WriteStartElement("PolyStyle", Kml.Ns);
                Kml.Element(w, "color", this.PolyStyle.Color.ToString());
                Kml.Element(w, "fill", this.PolyStyle.Fill ? "1" : "0");
                Kml.Element(w, "outline", this.PolyStyle.Outline ? "1" : "0");
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }

    public class geLineStyle
    {
        public geColor Color { get; set; }
        /// <summary>
        /// Line width in pixels.
        /// </summary>
        public double Width { get; set; }
    }

    public class gePolyStyle
    {
        public geColor Color { get; set; }
        public bool Fill { get; set; }
        public bool Outline { get; set; }
    }

    public class geIconStyle
    {
        public geColor Color { get; set; }
        public double Scale { get; set; }
        public geIcon Icon { get; set; }
    }

    public class geLabelStyle
    {
        public geColor Color { get; set; }
        public double Scale { get; set; }
    }
}
