namespace GalnoRas.Watermark.Exceptions
{
    /// <summary>
    /// Thrown when font resource not found.
    /// </summary>
    public class FontNotFoundException : WatermarkException
    {
        private readonly string _fontName;

        /// <summary>
        /// Initializes a new instance of the GalnoRas.Watermark.Exceptions.FontNotFoundException class.
        /// </summary>
        public FontNotFoundException()
        {
            // FontName is never null; it is an empty string when no name is known.
            _fontName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the GalnoRas.Watermark.Exceptions.FontNotFoundException class.
        /// </summary>
        /// <param name="fontName">The name of not found font.</param>
        public FontNotFoundException(string fontName)
        {
            // A null name is stored as an empty string, so readers of FontName never get null.
            _fontName = fontName == null ? string.Empty : fontName;
        }

        /// <summary>
        /// Gets the name of not found font.
        /// </summary>
        public string FontName => _fontName;
    }
}
