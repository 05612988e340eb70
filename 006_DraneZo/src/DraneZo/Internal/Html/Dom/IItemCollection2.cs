/*
 * Enumerable collection of gjd items, readable by integer position or by name, with an explicit
 * GetCount; the read-only indexer gets the metadata name Item.
 */
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IItemCollection2 : System.Collections.Generic.IEnumerable<gjd>, System.Collections.IEnumerable
	{
		int GetCount();

		[System.Runtime.CompilerServices.IndexerName("Item")]
		gjd this[int index]
		{
			get;
		}

		gjd GetByName(string name);
	}
}
