/*
 * Stand-in for the projection class of the outside GpsToolkit library (a COM projection toolkit,
 * not served by any package registry): only the members this project calls. The point is held
 * in Latitude/Longitude and Easting/Northing; TransformGrid reads it from the side of the source
 * grid and writes it to the side of the target grid, the maths done by ProjNET.
 */
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace GpsToolkit
{
    /// <summary>
    /// Converts one point between two GpsGridParameters grids.
    /// </summary>
    public class GpsProjection
    {
        /// <summary>
        /// The toolkit's registration code, kept as given.
        /// </summary>
        public string RegistrationCode { get; set; }

        /// <summary>Degrees; the point on a geographic grid.</summary>
        public double Latitude { get; set; }

        /// <summary>Degrees; the point on a geographic grid.</summary>
        public double Longitude { get; set; }

        /// <summary>Grid units; the point on a projected grid.</summary>
        public double Easting { get; set; }

        /// <summary>Grid units; the point on a projected grid.</summary>
        public double Northing { get; set; }

        /// <summary>
        /// Converts the point from the grid gridFrom to the grid gridTo, both GpsGridParameters:
        /// Longitude/Latitude are read from or written to a geographic grid, Easting/Northing a
        /// projected one.
        /// </summary>
        public void TransformGrid(ref object gridFrom, ref object gridTo)
        {
            CoordinateSystem from = ((GpsGridParameters)gridFrom).CoordinateSystem;
            CoordinateSystem to = ((GpsGridParameters)gridTo).CoordinateSystem;
            // Latitudes and longitudes of a projected grid's own datum are taken as WGS 84 ones
            // (no datum shift), so the projection meets the geographic grid directly.
            if (from is ProjectedCoordinateSystem && to is GeographicCoordinateSystem)
            {
                to = ((ProjectedCoordinateSystem)from).GeographicCoordinateSystem;
            }
            else if (to is ProjectedCoordinateSystem && from is GeographicCoordinateSystem)
            {
                from = ((ProjectedCoordinateSystem)to).GeographicCoordinateSystem;
            }
            ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(from, to);

            (double x, double y) = from is GeographicCoordinateSystem
                ? transformation.MathTransform.Transform(this.Longitude, this.Latitude)
                : transformation.MathTransform.Transform(this.Easting, this.Northing);

            if (to is GeographicCoordinateSystem)
            {
                this.Longitude = x;
                this.Latitude = y;
            }
            else
            {
                this.Easting = x;
                this.Northing = y;
            }
        }
    }
}
