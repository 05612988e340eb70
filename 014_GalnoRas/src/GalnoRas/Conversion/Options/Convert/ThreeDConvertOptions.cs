namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.FileTypes;
    using GalnoRas.Conversion.Internal.Logging;
    #pragma warning disable 1591

    /// <summary>
    /// Allows to set options and convert <seealso cref="ThreeDFileType">ThreeDFileType</seealso> file to output formats.
    /// </summary>
    [Serializable]
    public partial class ThreeDConvertOptions : ConvertOptions<ThreeDFileType>, IPagedConvertOptions, IConvertOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only the format and the page range count for 3D options.
            yield return Format;
            yield return PageNumber;
            yield return PagesCount;
        }
    }
}
