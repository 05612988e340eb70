using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Allows to create instance of load options without specifying any format.
    /// Useful in some cases, for example to distinguish one or another signature of
    /// methods having similar parameters.
    /// </summary>
    [Serializable]
	internal sealed partial class EmptyLoadOptions : LoadOptions
	{
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
		{
			// Format is all that distinguishes one empty set from another, so two empty sets with
			// equal formats are equal.
			yield return this.Format;
		}
	}
}
