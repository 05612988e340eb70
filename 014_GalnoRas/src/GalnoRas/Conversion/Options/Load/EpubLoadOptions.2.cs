/*
 * Yields the format as the only value, so EPUB options add nothing else to their sequence.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents EPUB loading options
    /// </summary>
    [Serializable]
    public sealed class EpubLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
        }
    }
}
