/*
 * Yields the format as the single value of the page description language options.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents PDL loading options
    /// </summary>
    [Serializable]
    public class PageDescriptionLanguageLoadOptions : LoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
        }
    }
}
