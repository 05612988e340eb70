using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Specifies options how Rtf files are saved.
    /// </summary>
    [Serializable]
    public sealed partial class RtfOptions : ValueObject
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // ExportImagesForOldReaders is the only setting yielded, so it alone decides equality.
            yield return ExportImagesForOldReaders;
        }
    }
}
