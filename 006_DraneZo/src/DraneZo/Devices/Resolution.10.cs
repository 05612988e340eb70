namespace DraneZo.Devices
{
    /// <summary>
    /// Two-dimensional vector with integer components which represents resolution.
    /// </summary>
    public sealed class Resolution
    {
        /// <summary>
        /// Mutable and passed around by reference: devices keep the instance they receive, so
        /// changing X or Y later affects their rendering. There is no check against zero or
        /// negative values.
        /// </summary>
        private int _x;
        private int _y;

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution" /> class for square resolution.
        /// </summary>
        /// <param name="value">Value that represents X and Y.</param>
        public Resolution(int value)
        {
            // Square resolution: both axes get the same value, so 150 gives 150 x 150 DPI.
            _y = _x = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Resolution" /> class.
        /// </summary>
        /// <param name="valueX">X component.</param>
        /// <param name="valueY">Y component.</param>
        public Resolution(int valueX, int valueY)
        {
            _x = valueX;
            _y = valueY;
        }

        /// <summary>
        /// Gets or sets horizontal component of the vector.
        /// </summary>
        /// <value>Horizontal component of the vector.</value>
        public int X
        {
            get { return _x; }

            set { _x = value; }
        }

        /// <summary>
        /// Gets or sets vertical component of the vector.
        /// </summary>
        /// <value>Vertical component of the vector.</value>
        public int Y
        {
            get { return _y; }

            set { _y = value; }
        }
    }
}
