namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents settings that are used to load a Spreadsheet document
    /// </summary>
    public sealed class SpreadsheetLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static SpreadsheetLoadOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new SpreadsheetLoadOptions(); }
        }
    }
}
