namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Engine.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    #pragma warning disable 1591

    /// <summary>
    /// Allows to set options and convert <seealso cref="SpreadsheetFileType">SpreadsheetFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public partial class SpreadsheetConvertOptions : CommonConvertOptions<SpreadsheetFileType>
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Spreadsheet equality covers the format, watermark, page selection, password and
            // zoom.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Password;
            yield return Zoom;
            // Separator is included, so outputs that differ only by delimiter are not equal.
            yield return Separator;
        }
    }
}
