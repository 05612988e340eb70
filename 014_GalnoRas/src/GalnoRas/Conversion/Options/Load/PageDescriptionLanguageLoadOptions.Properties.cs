using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines page description language format which document will be loaded from.
    /// </summary>
    [Serializable]
    public partial class PageDescriptionLanguageLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Only Format is yielded, so other page-description settings do not affect equality.
            yield return this.Format;
        }
    }
}
