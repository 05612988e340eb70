using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines EPUB format which document will be loaded from.
    /// </summary>
    [Serializable]
    public sealed partial class EpubLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Only Format is yielded, so EPUB sets with the same format always compare equal.
            yield return this.Format;
        }
    }
}
