namespace DraneZo
{
    /// <summary>
    /// Represents converter RGB to DeviceGray colorspace.
    /// </summary>
    public class RgbToDeviceGrayConversionStrategy : IColorSpaceConversionStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RgbToDeviceGrayConversionStrategy"/> class.
        /// </summary>
        public RgbToDeviceGrayConversionStrategy()
        {
        }
        
        /// <summary>
        /// Converts RGB to DeviceGray.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <exception cref="System.ArgumentNullException">page</exception>
        public void Convert(Page page)
        {
            // The null check comes before delegating, so a null page raises ArgumentNullException
            // here.
            if (page == null)
                throw new System.ArgumentNullException(StringTable5.Lookup(-844443665));
            converter.Convert(page);
        }

        /// <summary>
        /// One GrayConverter per strategy instance, reused on every Convert call.
        /// </summary>
        private readonly GrayConverter converter = new GrayConverter();
    }
}
