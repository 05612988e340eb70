/*
 * Script-exposed options collection of Element6 items, indexed by name or by position, with length
 * and namedItem members.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Scriptable]
	[DomName("HTMLOptionsCollection")]
	[Priority(PriorityLevel.Normal)]
	internal interface IOptionList : IEnumerable<Element6>
	{
		Element6 this[string p0]
		{
			get;
		}

		/// <summary>
		/// Only the integer indexer carries the item DOM name; the string indexer has no DOM name
		/// of its own.
		/// </summary>
		[DomName("item")]
		Element6 this[int p0]
		{
			get;
		}

		[DomName("length")]
		int Length
		{
			get;
		}

		[DomName("namedItem")]
		Element6 NamedItem(string p0);
	}
}
