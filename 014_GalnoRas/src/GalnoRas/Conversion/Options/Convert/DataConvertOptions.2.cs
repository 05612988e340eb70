using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for data storages.
    /// </summary>
    [Serializable]
    public class DataConvertOptions : ConvertOptions<DataFileType>, IPagedConvertOptions, IConvertOptions
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // Format is the only value yielded, so it alone decides whether two instances are
            // equal.
            yield return Format;
        }
    }
}
