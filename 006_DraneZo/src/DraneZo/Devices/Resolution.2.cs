namespace DraneZo.Devices
{
    /// <summary>
    /// Defines the resolution of the generated image.
    /// </summary>
    public sealed class Resolution
    {
        private int resolutionX;
        private int resolutionY;

        /// <summary>
        /// Initializes an instance of the Resolution class
        /// </summary>
        /// <param name="value">Resolution of the generated image specified in dots per inch (dpi)</param>
        public Resolution(int value)
        {
            // One value sets both axes, so Resolution(150) is the same as Resolution(150, 150).
            this.resolutionX = value;
            this.resolutionY = value;
        }

        /// <summary>
        /// Initializes an instance of the Resolution class
        /// </summary>
        /// <param name="valueX">Horizontal Resolution of the generated image specified in dots per inch (dpi)</param>
        /// <param name="valueY">Vertical Resolution of the generated image specified in dots per inch (dpi)</param>
        public Resolution(int valueX, int valueY)
        {
            resolutionX = valueX;
            resolutionY = valueY;
        }

        /// <summary>
        /// Gets or sets the horizontal resolution specified in dots per inch (dpi)
        /// </summary>
        public int X
        {
            get { return resolutionX; }

            // X and Y stay settable after a device is built, but pixel sizes that were derived
            // from a PageSize at construction are not recomputed when they change.
            set { resolutionX = value; }
        }

        /// <summary>
        /// Gets or sets the vertical resolution specified in dots per inch (dpi)
        /// </summary>
        public int Y
        {
            get { return resolutionY; }
            set { resolutionY = value; }
        }
    }
}
