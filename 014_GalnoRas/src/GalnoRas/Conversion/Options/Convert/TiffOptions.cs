using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Internal.Logging;
using System;
using System.Collections.Generic;
namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Tiff document options
    /// </summary>
    [Serializable]
    public sealed partial class TiffOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Compression is the only TIFF setting, so it alone decides equality.
            yield return Compression;
        }
    }
}
