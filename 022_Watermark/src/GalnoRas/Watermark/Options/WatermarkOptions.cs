namespace GalnoRas.Watermark.Options
{
    /// <summary>
    /// Represents available options as result of watermarked classes.
    /// </summary>
    public class WatermarkOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static WatermarkOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new WatermarkOptions(); }
        }
    }
}
