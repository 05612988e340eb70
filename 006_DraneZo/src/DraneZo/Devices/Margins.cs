namespace DraneZo.Devices
{
    /// <summary>
    /// <see cref="Margins"/>
    /// </summary>
    public sealed class Margins
    {
        /// <summary>
        /// Constructor order is left, right, top, bottom. TiffDevice copies the four values
        /// unchanged into the export options.
        /// </summary>
        private int _left;
        private int _right;
        private int _top;
        private int _bottom;

        /// <summary>
        /// Initializes a new instance of <see cref="Margins"/> class.
        /// </summary>
        public Margins(int left, int right, int top, int bottom)
        {
            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }

        /// <summary>
        /// Left margin.
        /// </summary>
        public int Left { get { return _left; } set { _left = value; } }

        /// <summary>
        /// Right margin.
        /// </summary>
        public int Right { get { return _right; } set { _right = value; } }

        /// <summary>
        /// Top margin.
        /// </summary>
        public int Top { get { return _top; } set { _top = value; } }

        /// <summary>
        /// Bottom margin.
        /// </summary>
        public int Bottom { get { return _bottom; } set { _bottom = value; } }
    }
}
