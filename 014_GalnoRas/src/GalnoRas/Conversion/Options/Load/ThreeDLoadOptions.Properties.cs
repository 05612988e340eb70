using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines ThreeD format which document will be loaded from.
    /// </summary>
    [Serializable]
    public partial class ThreeDLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Only Format is yielded, so 3D sets compare equal whenever their formats match.
            yield return this.Format;
        }
    }
}
