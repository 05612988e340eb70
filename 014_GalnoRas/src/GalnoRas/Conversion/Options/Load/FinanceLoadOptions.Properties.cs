using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
   /// <summary>
   /// Defines Finance format which document will be loaded from.
   /// </summary>
    [Serializable]
	public partial class FinanceLoadOptions : LoadOptions
	{
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
		{
			// Only Format takes part in equality; other settings must be listed here to count.
			yield return this.Format;
		}
	}
}
