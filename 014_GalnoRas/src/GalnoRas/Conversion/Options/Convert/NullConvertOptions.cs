using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for Null.
    /// </summary>
    [Serializable]
    internal sealed class NullConvertOptions : ConvertOptions<FileType>
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // Format can be any FileType here, since the class is typed on FileType itself.
            yield return Format;
        }
    }
}
