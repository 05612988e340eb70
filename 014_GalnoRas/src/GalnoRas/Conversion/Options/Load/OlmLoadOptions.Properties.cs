using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Specifies the email format of the input document
    /// </summary>
    [Serializable]
    public sealed partial class OlmLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Folder comes first, so sets aimed at different folders never compare equal.
            yield return this.Folder;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
        }
    }
}
