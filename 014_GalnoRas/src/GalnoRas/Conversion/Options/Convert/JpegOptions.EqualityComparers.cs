/*
 * Gives quality, color mode and compression as the three components ValueObject equality compares
 * for JpegOptions.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// JPEG conversion options.
    /// </summary>
    [Serializable]
    public sealed partial class JpegOptions : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return Quality;
            yield return ColorMode;
            yield return Compression;
        }
    }
}
