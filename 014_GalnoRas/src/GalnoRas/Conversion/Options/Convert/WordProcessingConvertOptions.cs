namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Engine.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    using GalnoRas.Conversion.Internal.ConversionHandlers;
    using GalnoRas.Conversion.Internal.Extensions;
    using static GalnoRas.Conversion.Internal.Domain.ConvertOptionsExtensions;

    #pragma warning disable 1591
    /// <summary>
    /// Allows to set options and convert <seealso cref="WordProcessingFileType">WordProcessingFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public partial class WordProcessingConvertOptions : CommonConvertOptions<WordProcessingFileType>, IPageMarginConvertOptions, IConvertOptions, IPageSizeConvertOptions, IFallbackPageSizeOptions, IPageOrientationConvertOptions, IPdfRecognitionModeOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Word-processing equality spans the format, page selection, resolution, password,
            // margins, page geometry and the nested option objects.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Dpi;
            yield return Password;
            // RtfOptions is a value object, so its own flag takes part in equality through its
            // component list.
            yield return RtfOptions;
            yield return Zoom;
            yield return MarginTop;
            yield return MarginBottom;
            yield return MarginLeft;
            yield return MarginRight;
            // The PDF recognition mode counts toward equality, so options that differ only in how
            // PDF input is recognised are not equal.
            yield return PdfRecognitionMode;
            yield return PageSize;
            yield return FallbackPageSize;
            yield return PageWidth;
            yield return PageHeight;
            yield return PageOrientation;
            // MarkdownOptions is listed last as one more component. A nested setting that differs
            // makes the whole object unequal.
            yield return MarkdownOptions;
        }
    }
}
