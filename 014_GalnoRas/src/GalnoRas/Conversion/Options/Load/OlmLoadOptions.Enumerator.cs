/*
 * Yields the folder first, then the same three container settings the mailbox option types share;
 * the format is not among the yielded values.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents OLM loading options
    /// </summary>
    [Serializable]
    public sealed partial class OlmLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Folder;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
        }
    }
}
