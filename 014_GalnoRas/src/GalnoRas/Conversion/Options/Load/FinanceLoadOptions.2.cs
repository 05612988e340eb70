/*
 * Yields the format alone; no other value of the finance options is part of the sequence.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents Financial loading options
    /// </summary>
    [Serializable]
    public class FinanceLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
        }
    }
}
