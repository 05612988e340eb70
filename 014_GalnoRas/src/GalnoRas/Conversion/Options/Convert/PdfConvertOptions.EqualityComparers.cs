using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for PDF storage.
    /// </summary>
    [Serializable]
    public partial class PdfConvertOptions : CommonConvertOptions<PdfFileType>, IPageMarginConvertOptions, IConvertOptions
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Width;
            yield return Height;
            yield return Dpi;
            // Password is compared too, so options that differ only in password are unequal.
            yield return Password;
            yield return MarginTop;
            yield return MarginBottom;
            yield return MarginLeft;
            yield return MarginRight;
            // PdfOptions is a value object, so it compares through its own values, which in turn
            // nest optimization and formatting options.
            yield return PdfOptions;
            yield return Rotate;
        }
    }
}
