namespace DraneZo.Devices
{
    /// <summary>
     /// Represents the size of the margins for a tiff image.
     /// </summary>
    public sealed class Margins
    {
        /// <summary>
        /// Values are stored as given, with no range check; TiffDevice copies all four each time it
        /// builds encoder options.
        /// </summary>
        private int _left;
        private int _right;
        private int _top;
        private int _bottom;

        /// <summary>
        /// Initializes a new instance of the <see cref="Margins"/> class.
        /// </summary>
        /// <param name="left">
        /// Represents the the left margin for a tiff image.
        /// </param>
        /// <param name="right">
        /// Represents the the right margin for a tiff image.
        /// </param>
        /// <param name="top">
        /// Represents the the top margin for a tiff image.
        /// </param>
        /// <param name="bottom">
        /// Represents the the bottom margin for a tiff image.
        /// </param>
        public Margins(int left, int right, int top, int bottom)
        {
            // Argument order is left, right, top, bottom; swapping them moves the margins without
            // any error.
            this._left = left;
            this._right = right;
            this._top = top;
            this._bottom = bottom;
        }

        /// <summary>
        /// Gets or sets the left margin for a tiff image.
        /// </summary>
        public int Left
        {
            get
            {
                return this._left;
            }

            // TiffSettings hands out this same instance through its read-only Margins property, so
            // setter changes affect the next TIFF encoding.
            set
            {
                this._left = value;
            }
        }

        /// <summary>
        /// Gets or sets the right margin for a tiff image.
        /// </summary>
        public int Right
        {
            get
            {
                return this._right;
            }

            set
            {
                this._right = value;
            }
        }

        /// <summary>
        /// Gets or sets the top margin for a tiff image.
        /// </summary>
        public int Top
        {
            get
            {
                return this._top;
            }

            set
            {
                this._top = value;
            }
        }

        /// <summary>
        /// Gets or sets the bottom margin for a tiff image.
        /// </summary>
        public int Bottom
        {
            get
            {
                return this._bottom;
            }

            set
            {
                this._bottom = value;
            }
        }
    }
}
