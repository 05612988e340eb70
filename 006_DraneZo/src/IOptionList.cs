/*
 * Scriptable HTMLOptionsCollection binding that enumerates elements, is indexable by position or
 * by name, and offers a read-only length and a namedItem lookup.
 */
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLOptionsCollection")]
[Scope(ElementKind.Window)]
internal interface IOptionList : IEnumerable<Element6>, IEnumerable
{
	/// <summary>
	/// Unlike the other members, this name indexer carries no Tag.
	/// </summary>
	Element6 this[string name]
	{
		get;
	}

	[Tag("item")]
	Element6 this[int index]
	{
		get;
	}

	[Tag("length")]
	int Length2
	{
		get;
	}

	[Tag("namedItem")]
	Element6 NamedItem2(string name);
}
