namespace GalnoRas.Watermark.Options
{
    /// <summary>
    /// Represents settings that are used to save a document
    /// </summary>
    public class SaveOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static SaveOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new SaveOptions(); }
        }
    }
}
