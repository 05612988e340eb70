namespace GalnoRas.Conversion.Options.Convert
{
    using FileTypes;
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about converting options for word processing format document formats.
    /// </summary>
    [System.Serializable]
    public partial class WordProcessingConvertOptions : CommonConvertOptions<WordProcessingFileType>
    {
        #region Public Methods

        /// <summary>
        /// Includes RtfOptions, a nested value object, so its flag also affects equality of
        /// word-processing options.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Width;
            yield return Height;
            yield return Dpi;
            yield return Password;
            yield return RtfOptions;
            yield return Zoom;
        }

        #endregion
    }
}
