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
    /// Allows to set options and convert <seealso cref="PresentationFileType">PresentationFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public partial class PresentationConvertOptions : CommonConvertOptions<PresentationFileType>
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Presentation equality covers the format, the watermark, page selection, password and
            // zoom.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Password;
            // Settings that are not yielded here play no part in equality for presentation
            // options.
            yield return Zoom;
        }
    }
}
