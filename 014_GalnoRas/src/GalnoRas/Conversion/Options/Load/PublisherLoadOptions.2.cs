/*
 * Yields the format as the only value in the publisher options' sequence.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents Publisher loading options
    /// </summary>
    [Serializable]
    public class PublisherLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
        }
    }
}
