/*
 * Yields convert owner, convert owned and depth as the whole sequence; the format is not included,
 * so these three container settings alone make up the values.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents NSF loading options
    /// </summary>
    [Serializable]
    public sealed partial class NsfLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
        }
    }
}
