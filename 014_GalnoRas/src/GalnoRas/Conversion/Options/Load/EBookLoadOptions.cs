/*
 * Yields only the format, so two e-book option objects produce matching sequences whenever their
 * formats match, whatever else they hold.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents E-Book loading options
    /// </summary>
    [Serializable]
    public partial class EBookLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
        }
    }
}
