using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines Database format which document will be loaded from.
    /// </summary>
    [Serializable]
    public sealed partial class DatabaseLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Format is the only setting, so two database sets are equal exactly when their
            // formats match.
            yield return this.Format;
        }
    }
}
