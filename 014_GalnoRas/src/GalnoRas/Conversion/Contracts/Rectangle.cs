/*
 * An immutable rectangle given by four integer edges and compared by value. Width and height are
 * derived from the edges, and Crop returns a new rectangle inset on each side.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed class Rectangle : ValueObject
    {
        private readonly int leftEdge;

        private readonly int topEdge;

        private readonly int rightEdge;

        private readonly int bottomEdge;

        /// <summary>
        /// Edges are stored as given; nothing requires right ≥ left or bottom ≥ top, so Width or
        /// Height can come out negative.
        /// </summary>
        public Rectangle(int left, int top, int right, int bottom)
        {
            leftEdge = left;
            topEdge = top;
            rightEdge = right;
            bottomEdge = bottom;
        }

        public int Left
        {
            get
            {
                return leftEdge;
            }
        }

        public int Top
        {
            get
            {
                return topEdge;
            }
        }

        public int Right
        {
            get
            {
                return rightEdge;
            }
        }

        public int Bottom
        {
            get
            {
                return bottomEdge;
            }
        }

        public int Width
        {
            get
            {
                return Right - Left;
            }
        }

        public int Height
        {
            get
            {
                return Bottom - Top;
            }
        }

        /// <summary>
        /// Moves each edge inward by its own amount. For example, Rectangle(0, 0, 100, 50).Crop(10,
        /// 5, 10, 5) gives edges 10, 5, 90, 45, with width 80 and height 40. Negative amounts
        /// enlarge the rectangle instead.
        /// </summary>
        public Rectangle Crop(int cropLeft, int cropTop, int cropRight, int cropBottom)
        {
            return new Rectangle(Left + cropLeft, Top + cropTop, Right - cropRight, Bottom - cropBottom);
        }

        public override string ToString()
        {
            return $"Left: {Left}, Top: {Top}, Right: {Right}, Bottom: {Bottom}, Width: {Width}, Height: {Height}";
        }

        /// <summary>
        /// Width and Height are computed from the edges, so they always agree whenever the four
        /// edges agree.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return leftEdge;
            yield return topEdge;
            yield return rightEdge;
            yield return bottomEdge;
            yield return Width;
            yield return Height;
        }
    }
}
