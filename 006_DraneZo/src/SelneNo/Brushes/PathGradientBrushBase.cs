/*
 * Holds the shape of a path gradient as a private copy of its boundary points, plus a center point
 * and focus scales. Each point constructor first checks the array (non-null, at least two points)
 * and copies it into PointF form. It then sets the center to the average of the copied points, and
 * the wrap-mode overloads apply the wrap mode only after that. The center can later be moved with
 * SetCenterPoint, and the focus scales start at (0,0).
 */
using System;
using System.Drawing;

namespace SelneNo.Brushes
{
    [Serializable]
    internal abstract class PathGradientBrushBase : TransformBrush
    {
        #region Fields
        /// <summary>
        /// Readonly and filled only from a copy, so the caller's array can change without moving
        /// the path; GetPoints, however, hands out this array itself.
        /// </summary>
        private readonly PointF[] pathPoints;
        private PointF centerPoint;
        private PointF focusScales;
        #endregion
        #region Constructors
        protected PathGradientBrushBase(PointF[] points)
        {
            CheckPoints(points);
            this.pathPoints = CopyPoints(points);
            this.centerPoint = GetPointsCenter(this.pathPoints);
        }

        protected PathGradientBrushBase(PointF[] points, WrapMode wrapMode)
        {
            CheckPoints(points);
            this.pathPoints = CopyPoints(points);
            this.centerPoint = GetPointsCenter(this.pathPoints);
            SetWrapMode(wrapMode);
        }

        protected PathGradientBrushBase(Point[] points)
        {
            CheckPoints(points);
            this.pathPoints = CopyPoints(points);
            this.centerPoint = GetPointsCenter(this.pathPoints);
        }

        protected PathGradientBrushBase(Point[] points, WrapMode wrapMode)
        {
            CheckPoints(points);
            this.pathPoints = CopyPoints(points);
            this.centerPoint = GetPointsCenter(this.pathPoints);
            SetWrapMode(wrapMode);
        }

        protected PathGradientBrushBase(GraphicsPath path)
        {
            throw new NotImplementedException("Constructor with GraphicsPath path not implemented");
        }
        #endregion
        #region Methods_Public

        public PointF[] GetPoints()
        {
            return this.pathPoints;
        }

        public GraphicsPath GetPath()
        {
            return null;
        }

        public PointF GetCenterPoint()
        {
            return this.centerPoint;
        }

        public void SetCenterPoint(PointF value)
        {
            this.centerPoint = value;
        }

        public PointF GetFocusScales()
        {
            return this.focusScales;
        }

        public void SetFocusScales(PointF value)
        {
            this.focusScales = value;
        }
        #endregion

        #region Methods_Private
        private static PointF[] CopyPoints(PointF[] points)
        {
            PointF[] copy = new PointF[points.LongLength];
            points.CopyTo(copy, 0);
            return copy;
        }
        private static PointF[] CopyPoints(Point[] points)
        {
            PointF[] copy = new PointF[points.LongLength];
            for (long i = 0; i < points.LongLength; i++)
            {
                // Each Point converts implicitly to PointF, so integer coordinates become floats.
                copy[i] = points[i];
            }
            return copy;
        }

        /// <summary>
        /// The two-point minimum makes an empty or single-point array throw before the copy, which
        /// also keeps the division in GetPointsCenter away from zero.
        /// </summary>
        private static void CheckPoints(PointF[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (value.Length < 2)
            {
                throw new ArgumentException("Length of points must be at least 2");
            }
        }

        private static void CheckPoints(Point[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (value.Length < 2)
            {
                throw new ArgumentException("Length of points must be at least 2");
            }
        }

        /// <summary>
        /// Averages the points by adding each coordinate times 1/n in double precision. For (0,0),
        /// (4,0) and (4,2), n is 3, giving x = 8/3 ≈ 2.67 and y = 2/3 ≈ 0.67.
        /// </summary>
        private static PointF GetPointsCenter(PointF[] value)
        {
            double x = 0;
            double y = 0;
            double invPointsCount = 1.0 / value.Length;
            for (int i = 0; i < value.Length; i++)
            {
                x += invPointsCount * value[i].X;
                y += invPointsCount * value[i].Y;
            }
            return new PointF((float)x, (float)y);
        }

        #endregion
    }
}
