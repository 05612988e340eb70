using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
   /// <summary>
   /// Defines EBook format which document will be loaded from.
   /// </summary>
    [Serializable]
	public partial class EBookLoadOptions : LoadOptions
	{
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
		{
			// Only Format is yielded, so any other setting added later is ignored in equality
			// until it is listed here.
			yield return this.Format;
		}
	}
}
