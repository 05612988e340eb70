using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for email storages.
    /// </summary>
    [Serializable]
    public class EmailConvertOptions : ConvertOptions<EmailFileType>
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            // Format is the only value yielded; email options with the same format compare as
            // equal.
            yield return Format;
        }
    }
}
