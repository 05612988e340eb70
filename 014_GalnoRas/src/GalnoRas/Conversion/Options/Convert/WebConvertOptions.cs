namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    #pragma warning disable 1591

    /// <summary>
    /// Allows to set options and convert <seealso cref="WebFileType">WebFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public partial class WebConvertOptions : CommonConvertOptions<WebFileType>
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Web equality covers the format, watermark, page selection, layout flags, zoom and
            // font embedding.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            // UsePdf, FixedLayout and FixedLayoutShowBorders are separate components, so each flag
            // counts toward equality.
            yield return UsePdf;
            yield return FixedLayout;
            yield return FixedLayoutShowBorders;
            yield return Zoom;
            yield return EmbedFontResources;
        }
    }
}
