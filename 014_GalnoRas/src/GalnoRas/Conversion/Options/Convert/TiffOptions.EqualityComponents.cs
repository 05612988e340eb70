using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Tiff output format specific options.
    /// </summary>
    [Serializable]
    public sealed partial class TiffOptions : ValueObject
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Compression is the only component, so two TIFF settings are equal exactly when their
            // compression matches.
            yield return Compression;
        }
    }
}
