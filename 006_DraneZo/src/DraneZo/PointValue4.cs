/*
 * Wraps a PointF as a mutable value type with getters, setters, equality and conversion back to
 * PointF; Empty is the point (0, 0).
 */
using System.Drawing;

namespace DraneZo
{
    internal struct PointValue4
    {
        public static readonly PointValue4 Empty = new PointValue4(default(PointF));

        private PointF point;

        internal PointValue4(PointF value)
        {
            point = value;
        }

        public PointValue4(float x, float y)
        {
            point = new PointF(x, y);
        }

        internal PointF ToPointF()
        {
            return point;
        }

        /// <summary>
        /// Produces one PointF per element, in order; a null array throws NullReferenceException.
        /// </summary>
        internal static PointF[] ToPointFArray(PointValue4[] values)
        {
            PointF[] result = new PointF[values.Length];
            for (int index = 0; index < values.Length; index++)
            {
                result[index] = values[index].ToPointF();
            }

            return result;
        }

        public bool IsEmpty()
        {
            return point.IsEmpty;
        }

        public float GetX()
        {
            return point.X;
        }

        /// <summary>
        /// Because this is a struct, SetX and SetY change only the instance they are called on, so
        /// calling them on a copy, such as a value returned from a method, leaves the original
        /// unchanged.
        /// </summary>
        public void SetX(float x)
        {
            point.X = x;
        }

        public float GetY()
        {
            return point.Y;
        }

        public void SetY(float y)
        {
            point.Y = y;
        }

        public static bool operator ==(PointValue4 left, PointValue4 right)
        {
            // Coordinates are compared as doubles, so a NaN coordinate makes a point unequal to
            // itself.
            if (left.point.X == (double)right.point.X && left.point.Y == (double)right.point.Y)
                return true;

            return false;
        }

        public static bool operator !=(PointValue4 left, PointValue4 right)
        {
            return !(left.point == right.point);
        }

        /// <summary>
        /// Returns a new copy boxed as object.
        /// </summary>
        public object Box()
        {
            return new PointValue4(point);
        }

        public override bool Equals(object obj)
        {
            if ((obj is PointValue4 other) && other.point.X == (double)point.X && other.point.Y == (double)point.Y)
                return other.point.GetType().Equals(point.GetType());

            return false;
        }

        /// <summary>
        /// Uses PointF's hash, so points with equal coordinates hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return point.GetHashCode();
        }

        public override string ToString()
        {
            return point.ToString();
        }
    }
}
