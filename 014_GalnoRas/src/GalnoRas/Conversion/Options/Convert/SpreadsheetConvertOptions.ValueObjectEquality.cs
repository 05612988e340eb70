namespace GalnoRas.Conversion.Options.Convert
{
    using FileTypes;
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about converting options for spreadsheet document formats.
    /// </summary>
    [System.Serializable]
    public partial class SpreadsheetConvertOptions : CommonConvertOptions<SpreadsheetFileType>
    {
        #region Public Methods

        /// <summary>
        /// Compared members match the presentation options, so spreadsheet-specific settings not
        /// listed here are ignored.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Password;
            yield return Zoom;
        }

        #endregion
    }
}
