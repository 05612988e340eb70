using System;

namespace Aspose.Font.RenderingPath
{
    /// <summary>
    /// Creation of straight line and determinates of behavior of current point.
    /// </summary>
    public class LineTo : IPathSegment, ICloneable
    {
        /// <summary>
        /// End point of the line; changed in place by Shift and Transform.
        /// </summary>
        private double x;
        private double y;
        /// <summary>
        /// The list this segment belongs to; it is not carried over by Copy or Clone.
        /// </summary>
        private CapabilityList owner;

        internal LineTo(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// X coordinate of end point.
        /// </summary>
        public double X
        {
            get { return this.x; }
        }
        internal void SetX(double v)
        {
            this.x = v;
        }

        /// <summary>
        /// Y coordinate of end point.
        /// </summary>
        public double Y
        {
            get { return this.y; }
        }

        internal void SetY(double v)
        {
            this.y = v;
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
        /// Returns copy of object
        /// </summary>
        /// <returns>Copy of object</returns>
        public IPathSegment Copy()
        {
            // The copy takes only the coordinates, so it starts with no owner.
            double d1 = this.x;
            LineTo _lineTo = this;
            LineTo _result = new LineTo(d1, _lineTo.y);
            return _result;
        }
        /// <summary>
        /// Moves each of describing points by specified offsets
        /// </summary>
        /// <param name="dx">X offset for shifting</param>
        /// <param name="dy">Y offset for shifting</param>
        public void Shift(double dx, double dy)
        {
            this.x += dx;
            this.y += dy;
        }
        /// <summary>
        /// Transforms path segment by specified transformation matrix
        /// </summary>
        /// <param name="matrix">Transformation matrix</param>
        public void Transform(TransformationMatrix matrix)
        {
            // The matrix writes the new coordinates straight back into the fields.
            matrix.Transform(this.x, this.y, out this.x, out this.y);
        }
        //ICloneable Members
        /// <summary>
        /// returns copy of object.
        /// </summary>
        /// <returns>Copy of object.</returns>
        public object Clone()
        {
            // Same as Copy; the new segment has no owner.
            double d1 = this.x;
            LineTo _lineTo = this;
            LineTo _result = new LineTo(d1, _lineTo.y);
            return _result;
        }
    }
}
