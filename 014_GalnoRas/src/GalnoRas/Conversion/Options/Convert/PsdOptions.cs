namespace GalnoRas.Conversion.Options.Convert
{
    using GalnoRas.Conversion.Contracts;
    using GalnoRas.Conversion.Internal.ConversionHandlers;
    using GalnoRas.Conversion.Internal.Logging;
    using GalnoRas.Conversion.FileTypes;
    using System;
    using System.Collections.Generic;
    #pragma warning disable 1591

    /// <summary>
    /// PSD document options. Those options allow you to set custom pixel formats, quality and compression methods for PSD images.
    /// </summary>
    [Serializable]
    public sealed partial class PsdOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Bit depth, channel count, color mode and compression together decide equality for
            // PSD options.
            yield return ChannelBitsCount;
            yield return ChannelsCount;
            yield return ColorMode;
            yield return Compression;
        }
    }
}
