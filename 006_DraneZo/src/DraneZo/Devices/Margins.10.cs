namespace DraneZo.Devices
{
    /// <summary>
    /// The class represents a rectangular box with its edges specified by <see cref="Left" />, <see cref="Right" />,
    /// <see cref="Top" /> and
    /// <see cref="Bottom" /> properties.
    /// </summary>
    public sealed class Margins
    {
        /// <summary>
        /// Values are stored as given, with no sign or size check. TiffSettings hands out this same
        /// instance, so setting a side changes those settings.
        /// </summary>
        private int _left;
        private int _right;
        private int _top;
        private int _bottom;

        /// <summary>
        /// Initializes a new instance of the <see cref="Margins" /> class.
        /// </summary>
        /// <param name="left">Left margin.</param>
        /// <param name="right">Right margin.</param>
        /// <param name="top">Top margin.</param>
        /// <param name="bottom">Bottom margin.</param>
        public Margins(int left, int right, int top, int bottom)
        {
            // Parameter order is left, right, top, bottom.
            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }

        /// <summary>
        /// Gets or sets the left margin.
        /// </summary>
        public int Left
        {
            get { return _left; }

            set { _left = value; }
        }

        /// <summary>
        /// Gets or sets the right margin.
        /// </summary>
        public int Right
        {
            get { return _right; }

            set { _right = value; }
        }

        /// <summary>
        /// Gets or sets the top margin.
        /// </summary>
        public int Top
        {
            get { return _top; }

            set { _top = value; }
        }

        /// <summary>
        /// Gets or sets the bottom margin.
        /// </summary>
        public int Bottom
        {
            get { return _bottom; }

            set { _bottom = value; }
        }
    }
}
