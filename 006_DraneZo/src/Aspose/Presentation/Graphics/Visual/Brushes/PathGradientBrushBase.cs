/*
 * Serves as the base of path gradient brushes. Every constructor needs at least two points, copies
 * them into a private PointF array (converting integer Points through GetX/GetY) and sets the
 * center point to the arithmetic mean of that copy. The overloads that take a WrapMode also pass
 * it to SetWrapMode. After construction the center point and focus scales can be read and replaced
 * freely, while the path points keep the values copied in at construction unless a caller edits
 * the array that BufferedPathPoints returns.
 */
using System;
using System.Runtime.CompilerServices;

#pragma warning disable CA1062 // Проверить открытые аргументы метода.

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal abstract class PathGradientBrushBase : TransformBrush
    {
        /// <summary>
        /// The readonly modifier fixes only the array reference; the elements can still change
        /// through BufferedPathPoints.
        /// </summary>
        readonly PointF[] pathPoints;
        PointF centerPoint;
        PointF focusScales;

        protected PathGradientBrushBase(PointF[] points)
        {
            ValidatePathPoints(points);
            pathPoints = CopyPoints(points);
            // Runs after validation, so the average never divides by zero points.
            centerPoint = CalculateAveragePoint(pathPoints);
        }

        protected PathGradientBrushBase(PointF[] points, WrapMode wrapMode)
        {
            ValidatePathPoints(points);
            pathPoints = CopyPoints(points);
            centerPoint = CalculateAveragePoint(pathPoints);
            SetWrapMode(wrapMode);
        }

        protected PathGradientBrushBase(Point[] points)
        {
            ValidatePathPoints(points);
            pathPoints = CopyPoints(points);
            centerPoint = CalculateAveragePoint(pathPoints);
        }

        protected PathGradientBrushBase(Point[] points, WrapMode wrapMode)
        {
            ValidatePathPoints(points);
            pathPoints = CopyPoints(points);
            centerPoint = CalculateAveragePoint(pathPoints);
            SetWrapMode(wrapMode);
        }

        /// <summary>
        /// Hands out the internal array itself, not a copy.
        /// </summary>
        public PointF[] BufferedPathPoints()
        {
            return pathPoints;
        }

        public GraphicsPath GetPath()
        {
            return null;
        }

        public PointF CenterPoint()
        {
            return centerPoint;
        }

        /// <summary>
        /// Overwrites the computed average; the path points are left as they are.
        /// </summary>
        public void SetCenterPoint(PointF point)
        {
            centerPoint = point;
        }

        public PointF FocusScales()
        {
            return focusScales;
        }

        public void SetFocusScales(PointF point)
        {
            focusScales = point;
        }

        static PointF[] CopyPoints(PointF[] points)
        {
            PointF[] copiedPoints = new PointF[points.Length];
            points.CopyTo(copiedPoints, 0);
            return copiedPoints;
        }

        /// <summary>
        /// Builds a PointF for each integer Point, keeping the same order and count.
        /// </summary>
        static PointF[] CopyPoints(Point[] points)
        {
            PointF[] copiedPoints = new PointF[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                Point point = points[i];
                copiedPoints[i] = new PointF(point.GetX(), point.GetY());
            }

            return copiedPoints;
        }

        static void ValidatePathPoints(PointF[] points)
        {
            if (points == null)
                throw new ArgumentNullException(nameof(points));

            // A single point is rejected here as well as an empty array.
            if (points.Length < 2)
                throw new ArgumentException("Brush is invalid, points is empty");
        }

        static void ValidatePathPoints(Point[] points)
        {
            if (points == null)
                throw new ArgumentNullException(nameof(points));

            if (points.Length < 2)
                throw new ArgumentException("Brush is invalid, points is empty");
        }

        /// <summary>
        /// Each point weighs 1/n and the sums stay in double until the final cast; for (0,0),
        /// (2,0), (2,2), (0,2) the weight is 0.25 and the result is (1,1).
        /// </summary>
        static PointF CalculateAveragePoint(PointF[] points)
        {
            double x = 0;
            double y = 0;
            double weight = 1.0 / points.Length;

            for (int i = 0; i < points.Length; i++)
            {
                x += weight * points[i].GetX();
                y += weight * points[i].GetY();
            }

            return new PointF((float)x, (float)y);
        }
    }
}
