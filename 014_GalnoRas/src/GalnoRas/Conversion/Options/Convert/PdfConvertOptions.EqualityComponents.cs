namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Engine.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    using static GalnoRas.Conversion.Internal.Domain.ConvertOptionsExtensions;

    #pragma warning disable 1591
    [Serializable]
    public partial class PdfConvertOptions : CommonConvertOptions<PdfFileType>, IPageMarginConvertOptions, IConvertOptions, IPageSizeConvertOptions, IFallbackPageSizeOptions, IPageOrientationConvertOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only the settings yielded here decide whether two PDF conversion option objects are
            // equal. A property added to this class but left out of this list will not affect
            // equality.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Dpi;
            yield return Password;
            yield return MarginTop;
            yield return MarginBottom;
            yield return MarginLeft;
            yield return MarginRight;
            // PdfOptions is itself a ValueObject, so its nested settings (format, zoom,
            // optimization, formatting, document info) take part through its own component list.
            yield return PdfOptions;
            yield return Rotate;
            yield return PageSize;
            yield return FallbackPageSize;
            yield return PageWidth;
            yield return PageHeight;
            // The explicit width, height and orientation are listed next to PageSize and
            // FallbackPageSize, so each of them counts toward equality separately.
            yield return PageOrientation;
        }
    }
}
