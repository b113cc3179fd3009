/*
 * Stand-in for the grid parameters class of the outside GpsToolkit library (a COM projection
 * toolkit, not served by any package registry): only the members this project calls. A grid is
 * loaded from its EPSG id and kept as a ProjNET coordinate system; the ids known are the
 * geographic WGS 84 (4326), WGS 84 UTM north and south (32601-32660, 32701-32760), ETRS89 UTM
 * (25828-25838) and NAD83 UTM (26901-26923). ETRS89 and NAD83 are taken on the GRS80 ellipsoid
 * with no shift from WGS 84.
 */
using System;
using System.Collections.Generic;
using ProjNet.CoordinateSystems;

namespace GpsToolkit
{
    /// <summary>
    /// A geographic or projected grid, chosen by EPSG id.
    /// </summary>
    public class GpsGridParameters
    {
        /// <summary>
        /// The grid's EPSG id; 0 until a grid is loaded.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Longitude in degrees of the grid's central meridian; 0 for the geographic grid.
        /// </summary>
        public double OriginLongitude { get; private set; }

        /// <summary>
        /// The loaded grid as a ProjNET coordinate system, read by GpsProjection.
        /// </summary>
        internal CoordinateSystem CoordinateSystem { get; private set; }

        /// <summary>
        /// Loads the grid of an EPSG id; an id that is not known throws.
        /// </summary>
        public void LoadFromId(int id)
        {
            if (id == 4326)
            {
                this.CoordinateSystem = GeographicCoordinateSystem.WGS84;
                this.OriginLongitude = 0;
            }
            else if (id >= 32601 && id <= 32660)
            {
                this.SetUTM(ProjectedCoordinateSystem.WGS84_UTM(id - 32600, true), id - 32600);
            }
            else if (id >= 32701 && id <= 32760)
            {
                this.SetUTM(ProjectedCoordinateSystem.WGS84_UTM(id - 32700, false), id - 32700);
            }
            else if (id >= 25828 && id <= 25838)
            {
                this.SetUTM(GRS80UTM("ETRS89", "European Terrestrial Reference System 1989", id - 25800), id - 25800);
            }
            else if (id >= 26901 && id <= 26923)
            {
                this.SetUTM(GRS80UTM("NAD83", "North American Datum 1983", id - 26900), id - 26900);
            }
            else
            {
                throw new ArgumentException("Unknown grid id " + id + ".", "id");
            }
            this.Id = id;
        }

        private void SetUTM(CoordinateSystem utm, int zone)
        {
            this.CoordinateSystem = utm;
            this.OriginLongitude = zone * 6 - 183;
        }

        /// <summary>
        /// A northern UTM zone on a GRS80 datum, e.g. "ETRS89 / UTM zone 30N".
        /// </summary>
        private static ProjectedCoordinateSystem GRS80UTM(string datumName, string datumLongName, int zone)
        {
            CoordinateSystemFactory factory = new CoordinateSystemFactory();
            HorizontalDatum datum = factory.CreateHorizontalDatum(datumLongName, DatumType.HD_Geocentric,
                Ellipsoid.GRS80, new Wgs84ConversionInfo());
            GeographicCoordinateSystem geographic = factory.CreateGeographicCoordinateSystem(datumName,
                AngularUnit.Degrees, datum, PrimeMeridian.Greenwich,
                new AxisInfo("Lon", AxisOrientationEnum.East), new AxisInfo("Lat", AxisOrientationEnum.North));
            List<ProjectionParameter> parameters = new List<ProjectionParameter>
            {
                new ProjectionParameter("latitude_of_origin", 0),
                new ProjectionParameter("central_meridian", zone * 6 - 183),
                new ProjectionParameter("scale_factor", 0.9996),
                new ProjectionParameter("false_easting", 500000),
                new ProjectionParameter("false_northing", 0)
            };
            IProjection projection = factory.CreateProjection("Transverse Mercator", "Transverse_Mercator", parameters);
            return factory.CreateProjectedCoordinateSystem(datumName + " / UTM zone " + zone + "N", geographic,
                projection, LinearUnit.Metre,
                new AxisInfo("East", AxisOrientationEnum.East), new AxisInfo("North", AxisOrientationEnum.North));
        }
    }
}
