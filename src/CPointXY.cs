using System;

namespace ZALBEZO
{
    /// <summary>
    /// A point of the plane; a point plus a vector is a point, and the difference of two points
    /// is the vector between them.
    /// </summary>
    public class CPointXY
    {
        public double X;
        public double Y;

        public CPointXY(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public static CPointXY operator +(CPointXY pt, CVectorXY vec)
        {
            return new CPointXY(pt.X + vec.X, pt.Y + vec.Y);
        }

        public static CPointXY operator -(CPointXY pt, CVectorXY vec)
        {
            return new CPointXY(pt.X - vec.X, pt.Y - vec.Y);
        }

        public static CVectorXY operator -(CPointXY pt1, CPointXY pt2)
        {
            return new CVectorXY(pt1.X - pt2.X, pt1.Y - pt2.Y);
        }
    }

    /// <summary>
    /// A vector of the plane, scaled by a number and rotated counter-clockwise by an angle in
    /// radians.
    /// </summary>
    public class CVectorXY
    {
        public double X;
        public double Y;

        public CVectorXY(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public static CVectorXY operator *(CVectorXY vec, double factor)
        {
            return new CVectorXY(vec.X * factor, vec.Y * factor);
        }

        public static CVectorXY operator /(CVectorXY vec, double factor)
        {
            return new CVectorXY(vec.X / factor, vec.Y / factor);
        }

        public CVectorXY Rotate(double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            return new CVectorXY(this.X * cos - this.Y * sin, this.X * sin + this.Y * cos);
        }

        public CPointXY AsPoint()
        {
            return new CPointXY(this.X, this.Y);
        }
    }
}
