/*
 * Yields the diagram options' values lazily, the format first and then the default font; no other
 * value enters the sequence.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents diagram loading options
    /// </summary>
    [Serializable]
    public sealed partial class DiagramLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return DefaultFont;
        }
    }
}
