/*
 * Yields the folder, then the three container settings, and the format last of all, after the
 * container settings rather than at the start.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents PST loading options
    /// </summary>
    [Serializable]
    public sealed partial class PersonalStorageLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Folder;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return Format;
        }
    }
}
