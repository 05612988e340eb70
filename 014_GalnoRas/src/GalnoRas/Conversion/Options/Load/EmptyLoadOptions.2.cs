using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents special option being applied for files that have no options at all
    /// </summary>
    [Serializable]
    internal sealed class EmptyLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            // Used for files without options, this yields only the format, so all such options
            // with one format compare equal.
            yield return Format;
        }
    }
}
