using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents load options for Database files.
    /// </summary>
    [Serializable]
    public sealed class DatabaseLoadOptions : LoadOptions
    {
        /// <summary>
        /// Provides a sequence to iterate over property values.
        /// </summary>
        /// <returns>The <see cref="IEnumerable{T}"/> instance that may be used to iterate through the collection.</returns>
        public override IEnumerable<object> GetEnumerator()
        {
            // Format is the only value, so two database options compare equal whenever their
            // formats match.
            yield return Format;
        }
    }
}
