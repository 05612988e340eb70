namespace GalnoRas.Conversion.Options.Convert
{
    using FileTypes;
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about converting options for Presentation document formats.
    /// </summary>
    [System.Serializable]
    public partial class PresentationConvertOptions : CommonConvertOptions<PresentationFileType>
    {
        #region Public Methods

        /// <summary>
        /// Unlike image options, size and resolution are not compared; only paging, password and
        /// zoom count beside format and watermark.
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
