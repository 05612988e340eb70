namespace GalnoRas.Conversion.Options.Convert
{
    using FileTypes;
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about converting options for PDF document formats.
    /// </summary>
    [System.Serializable]
    public partial class PdfConvertOptions : CommonConvertOptions<PdfFileType>
    {
        #region Public Methods

        /// <summary>
        /// The password takes part, so the same layout with different passwords compares unequal.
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
            yield return MarginTop;
            yield return MarginBottom;
            yield return MarginLeft;
            yield return MarginRight;
            // PdfOptions is a value object, so its nested optimisation and formatting settings
            // also decide equality.
            yield return PdfOptions;
            yield return Rotate;
        }

        #endregion
    }
}
