using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.Spreadsheet
{
    /// <summary>
    /// Represents spreadsheet shape settings
    /// </summary>
    public sealed class SpreadsheetShapeSettings : OfficeShapeSettings
    {
        /// <summary>
        /// Gets and sets flag indicating whether shape should be protected form editing
        /// </summary>
        public bool IsLocked { get; set; }
    }
}
