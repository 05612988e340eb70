using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
   /// <summary>
   /// Defines Font format which document will be loaded from.
   /// </summary>
    [Serializable]
	public partial class FontLoadOptions : LoadOptions
	{
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
		{
			// Font sets compare equal whenever their formats match, since Format is the only
			// yielded setting.
			yield return this.Format;
		}
	}
}
