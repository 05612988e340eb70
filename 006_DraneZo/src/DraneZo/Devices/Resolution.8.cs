namespace DraneZo.Devices
{
    /// <summary>
    /// Allows to set resolution for any device.
    /// </summary>
    public sealed class Resolution
    {
        /// <summary>
        /// Values are dots per inch, which the devices divide by 72 to get pixels from points. The
        /// object is mutable and devices keep the reference. Changing it affects later renders, but
        /// not pixel sizes already computed from a PageSize.
        /// </summary>
        private int _valueX;
        private int _valueY;
        /// <summary>
        /// Creates resolution object for same value on vertical and horizontal directions.
        /// </summary>
        public Resolution(int value)
        {
            _valueX = _valueY = value;
        }
        /// <summary>
        /// Separate horizontal and vertical values. Page-size conversions use X for width and Y for
        /// height.
        /// </summary>
        public Resolution(int valueX, int valueY)
        {
            _valueX = valueX;
            _valueY = valueY;
        }
        /// <summary>
        /// Gets or sets value of resolution based on horizontal direction.
        /// </summary>
        public int X
        {
            get { return _valueX; }
            set { _valueX = value; }
        }
        /// <summary>
        /// Gets or sets value of resolution based on vertical direction.
        /// </summary>
        public int Y
        {
            get { return _valueY; }
            set { _valueY = value; }
        }
    }
}
