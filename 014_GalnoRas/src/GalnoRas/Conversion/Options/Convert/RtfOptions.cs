using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Internal.Logging;
using System;
using System.Collections.Generic;
namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// RTF document options
    /// </summary>
    [Serializable]
    public sealed partial class RtfOptions : ValueObject
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // This flag is the only RTF setting, so it alone decides equality.
            yield return ExportImagesForOldReaders;
        }
    }
}
