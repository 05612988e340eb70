/*
 * Yields just the format, so font load options contribute a one-item sequence.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents font loading options
    /// </summary>
    [Serializable]
    public partial class FontLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
        }
    }
}
