using System;

namespace Aspose.Font.RenderingPath
{
    /// <summary>
    /// Creation of and curve and determinates of behavior of current point.
    /// </summary>
    public class CurveTo : IPathSegment, ICloneable
    {
        /// <summary>
        /// Two control points and an end point; the start is the previous segment's current point.
        /// </summary>
        private double x1;
        private double x2;
        private double x3;
        private double y1;
        private double y2;
        private double y3;
        /// <summary>
        /// The list this segment belongs to; it is not carried over by Copy or Clone.
        /// </summary>
        private CapabilityList owner;

        internal CurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            this.x3 = x3;
            this.y3 = y3;
        }

        /// <summary>
        /// X coordinate of first control point.
        /// </summary>
        public double X1
        {
            get { return this.x1; }
        }
        internal void SetX1(double v)
        {
            this.x1 = v;
        }

        /// <summary>
        /// Y coordinate of first control point.
        /// </summary>
        public double Y1
        {
            get { return this.y1; }
        }
        internal void SetY1(double v)
        {
            this.y1 = v;
        }

        /// <summary>
        /// X coordinate of second control point.
        /// </summary>
        public double X2
        {
            get { return this.x2; }
        }
        internal void SetX2(double v)
        {
            this.x2 = v;
        }

        /// <summary>
        /// Y coordinate of second control point.
        /// </summary>
        public double Y2
        {
            get { return this.y2; }
        }
        internal void SetY2(double v)
        {
            this.y2 = v;
        }

        /// <summary>
        /// X coordinate of end point.
        /// </summary>
        public double X3
        {
            get { return this.x3; }
        }
        internal void SetX3(double v)
        {
            this.x3 = v;
        }

        /// <summary>
        /// Y coordinate of end point.
        /// </summary>
        public double Y3
        {
            get { return this.y3; }
        }
        internal void SetY3(double v)
        {
            this.y3 = v;
        }

        internal CapabilityList GetOwner()
        {
            return this.owner;
        }
        internal void SetOwner(CapabilityList v)
        {
            this.owner = v;
        }

        /// <summary>
        /// Returns copy of object.
        /// </summary>
        /// <returns>Copy of object.</returns>
        public IPathSegment Copy()
        {
            // Passes all six coordinates in constructor order x1, y1, x2, y2, x3, y3; the owner is
            // not copied.
            double d1 = this.x1;
            CurveTo _curveTo = this;
            double d2 = _curveTo.y1;
            CurveTo _curveTo1 = this;
            CurveTo _curveTo2 = this;
            double d3 = _curveTo2.x3;
            CurveTo _curveTo3 = this;
            CurveTo _result = new CurveTo(d1, d2, _curveTo1.x2, _curveTo1.y2, d3, _curveTo3.y3);
            return _result;
        }
        /// <summary>
        /// Moves each of describing points by specified offsets.
        /// </summary>
        /// <param name="dx">X offset for shifting.</param>
        /// <param name="dy">Y offset for shifting.</param>
        public void Shift(double dx, double dy)
        {
            // Every point moves by the same offset, so the curve's shape is kept.
            this.x1 += dx;
            this.y1 += dy;
            this.x2 += dx;
            this.y2 += dy;
            this.x3 += dx;
            this.y3 += dy;
        }
        /// <summary>
        /// Transforms path segment by specified transformation matrix.
        /// </summary>
        /// <param name="matrix">Transformation matrix.</param>
        public void Transform(TransformationMatrix matrix)
        {
            // Each point is transformed on its own and written back into its fields.
            matrix.Transform(this.x1, this.y1, out this.x1, out this.y1);
            matrix.Transform(this.x2, this.y2, out this.x2, out this.y2);
            matrix.Transform(this.x3, this.y3, out this.x3, out this.y3);
        }

        //ICloneable Members
        /// <summary>
        /// Returns copy of object.
        /// </summary>
        /// <returns>Copy of object.</returns>
        public object Clone()
        {
            // Same as Copy; the new curve has no owner.
            double d1 = this.x1;
            CurveTo _curveTo = this;
            double d2 = _curveTo.y1;
            CurveTo _curveTo1 = this;
            CurveTo _curveTo2 = this;
            double d3 = _curveTo2.x3;
            CurveTo _curveTo3 = this;
            CurveTo _result = new CurveTo(d1, d2, _curveTo1.x2, _curveTo1.y2, d3, _curveTo3.y3);
            return _result;
        }
    }
}
