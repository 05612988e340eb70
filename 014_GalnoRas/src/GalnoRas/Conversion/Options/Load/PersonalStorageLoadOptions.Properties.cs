using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Specifies the Personal Storage format of the input
    /// </summary>
    [Serializable]
    public sealed partial class PersonalStorageLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Format is yielded last here, unlike most sets; the position only matters within this
            // class.
            yield return this.Folder;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
            yield return this.Format;
        }
    }
}
