namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents settings that are used to save a Spreadsheet document
    /// </summary>
    public sealed class SpreadsheetSaveOptions : SaveOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static SpreadsheetSaveOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new SpreadsheetSaveOptions(); }
        }
    }
}
