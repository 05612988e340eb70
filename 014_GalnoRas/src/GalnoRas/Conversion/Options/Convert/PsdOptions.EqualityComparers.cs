/*
 * Yields channel bits count, channels count, color mode and compression as the four components
 * ValueObject equality compares for PsdOptions.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// PSD conversion options.
    /// </summary>
    [Serializable]
    public sealed partial class PsdOptions : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return ChannelBitsCount;
            yield return ChannelsCount;
            yield return ColorMode;
            yield return Compression;
        }
    }
}
