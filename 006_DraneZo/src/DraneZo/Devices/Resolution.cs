namespace DraneZo.Devices
{
    /// <summary>
    /// <see cref="Resolution"/>
    /// </summary>
    public sealed class Resolution
    {
        /// <summary>
        /// Dots per inch. Devices divide by 72 to turn page points into pixels. Instances are
        /// mutable and shared by reference.
        /// </summary>
        private int _x;
        private int _y;

        /// <summary>
        /// Initializes a new instance of <see cref="Resolution"/> class.
        /// </summary>
        /// <param name="value">Value for both coordinates.</param>
        public Resolution(int value)
        {
            // A single value sets both axes, so pixels stay square.
            _y = _x = value;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Resolution"/> class.
        /// </summary>
        /// <param name="valueX">Resolution by X axis.</param>
        /// <param name="valueY">Resolution by Y axis.</param>
        public Resolution(int valueX, int valueY)
        {
            _x = valueX;
            _y = valueY;
        }

        /// <summary>
        /// Gets or sets resolution by X axis.
        /// </summary>
        public int X { get { return _x; } set { _x = value; } }

        /// <summary>
        /// Gets or sets resolution by Y axis.
        /// </summary>
        public int Y { get { return _y; } set { _y = value; } }
    }
}
