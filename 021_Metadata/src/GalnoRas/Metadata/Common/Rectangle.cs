using System.Globalization;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Defines a structure that describes a rectangle that is defined by its upper-left corner (see <see cref="Left"/> and <see cref="Top"/> properties) and size (see <see cref="Width"/> and <see cref="Height"/> properties).
    /// </summary>
    public struct Rectangle
    {
        private int left;
        private int top;
        private int width;
        private int height;

        /// <summary>
        /// Nothing is validated, so negative width or height are stored as given.
        /// </summary>
        internal Rectangle(int left, int top, int width, int height)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Empty returns a copy of this field, so calling a setter on the result never changes the
        /// shared value.
        /// </summary>
        private static readonly Rectangle emptyRectangle = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Gets a <see cref="Rectangle"/> structure that has <see cref="Left"/>, <see cref="Right"/>, <see cref="Top"/>, <see cref="Bottom"/> and <see cref="Height"/>, <see cref="Width"/> values of zero.
        /// </summary>
        public static Rectangle Empty
        {
            get { return emptyRectangle; }
        }

        internal static Rectangle FromLTRB(int left, int top, int right, int bottom)
        {
            // Converts edges into a size. For example, left 10, top 20, right 30, bottom 50 gives
            // width 20 and height 30. If right is less than left, the width is negative.
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Gets the x-coordinate of the upper-left corner of this structure.
        /// </summary>
        public int X
        {
            // Same field as Left.
            get { return left; }
        }

        /// <summary>
        /// Moves the rectangle: Width stays the same, so Right shifts with it.
        /// </summary>
        internal void SetLeft(int left)
        {
            this.left = left;
        }

        /// <summary>
        /// Gets the y-coordinate of the upper-left corner of this structure.
        /// </summary>
        public int Y
        {
            get { return top; }
        }

        internal void SetTop(int top)
        {
            this.top = top;
        }

        /// <summary>
        /// Gets the width of this structure.
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        internal void SetWidth(int width)
        {
            this.width = width;
        }

        /// <summary>
        /// Gets the height of this structure.
        /// </summary>
        public int Height
        {
            get { return height; }
        }

        internal void SetHeight(int height)
        {
            this.height = height;
        }

        /// <summary>
        /// Gets the x-coordinate of the left edge of this structure.
        /// </summary>
        public int Left
        {
            get { return left; }
        }

        internal void SetLeftKeepingRight(int left)
        {
            // Width must be adjusted before left is overwritten. For example, left 10 and width 20
            // give right 30. Setting left to 5 makes width 25, and right stays 30.
            this.width += this.left - left;
            this.left = left;
        }
        /// <summary>
        /// Gets the y-coordinate of the top edge of this structure.
        /// </summary>
        public int Top
        {
            get { return top; }
        }

        internal void SetTopKeepingBottom(int top)
        {
            // Same order rule as SetLeftKeepingRight: height uses the old top before top is
            // replaced.
            this.height += this.top - top;
            this.top = top;
        }

        /// <summary>
        /// Gets the x-coordinate that is the sum of <see cref="Left"/> and <see cref="Width"/> of this structure.
        /// </summary>
        public int Right
        {
            get { return left + width; }
        }

        internal void SetRight(int right)
        {
            // Uses the current left, so set left before right when moving both edges.
            this.width = right - left;
        }

        /// <summary>
        /// Gets the y-coordinate that is the sum of <see cref="Top"/> and <see cref="Height"/> values of this structure.
        /// </summary>
        public int Bottom
        {
            get { return top + height; }
        }
        internal void SetBottom(int bottom)
        {
            // Uses the current top, so set top before bottom.
            this.height = bottom - top;
        }

        /// <summary>
        /// Tests whether all <see cref="Left"/>, <see cref="Top"/>, <see cref="Width"/> and <see cref="Height"/> values of this structure are zero.
        /// </summary>
        public bool IsEmpty
        {
            // A zero-sized rectangle with a non-zero position is not empty.
            get { return (this.left == 0 && this.top == 0 && this.width == 0 && this.height == 0); }
        }

        #region Overridden methods

        /// <summary>
        /// Converts the attributes of this <see cref="Rectangle"/> to a human-readable string.
        /// </summary>
        /// <returns>A string that contains the position, width, and height of this <see cref="Rectangle"/>.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture, "{{X={0},Y={1},Width={2},Height={3}}}", left, top, width, height);
        }

        #endregion
    }
}
