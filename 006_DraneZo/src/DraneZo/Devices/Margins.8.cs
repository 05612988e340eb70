namespace DraneZo.Devices
{
    /// <summary>
    /// Defines margins values.
    /// </summary>
    public sealed class Margins
    {
        /// <summary>
        /// Margins are mutable. TiffSettings hands out this same instance, so edits made before
        /// processing reach the next TIFF encoder.
        /// </summary>
        private int _left;
        private int _right;
        private int _top;
        private int _bottom;

        /// <summary>
        /// Margins values should be specified in pixels.
        /// </summary>
        public Margins(int left, int right, int top, int bottom)
        {
            // Values are in pixels and are stored unchecked, so negative values are accepted as
            // given.
            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }

        /// <summary>
        /// Gets or sets left margin at pixels.
        /// </summary>
        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }
        /// <summary>
        /// Gets or sets right margin at pixels.
        /// </summary>
        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }
        /// <summary>
        /// Gets or sets top at pixels.
        /// </summary>
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }
        /// <summary>
        /// Gets or sets bottom at pixels.
        /// </summary>
        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }
    }
}
