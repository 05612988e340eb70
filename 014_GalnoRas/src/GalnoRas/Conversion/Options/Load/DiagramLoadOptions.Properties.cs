using System;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Conversion.Options.Load
{
	/// <summary>
	/// Defines Diagram format which document will be loaded from.
	/// </summary>
	[Serializable]
	public sealed partial class DiagramLoadOptions : LoadOptions
	{
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
		{
			// Format and default font are the whole identity of a diagram set; a new setting must
			// be yielded here to take part in equality.
			yield return this.Format;
			yield return this.DefaultFont;
		}
	}
}
