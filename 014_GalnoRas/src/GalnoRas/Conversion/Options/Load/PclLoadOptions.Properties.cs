using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines PCL format which document will be loaded from.
    /// </summary>
    [Serializable]
    public sealed partial class PclLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Format and the font-folder reset flag are the whole identity of a PCL set.
            yield return this.Format;
            yield return this.ResetFontFolders;
        }
    }
}
