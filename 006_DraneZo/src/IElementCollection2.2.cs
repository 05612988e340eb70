/*
 * Index-addressable collection of IXmpProperty items; IndexerName makes the int indexer compile
 * under the name hots instead of Item.
 */
using DraneZo;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface IElementCollection2 : IEnumerable<IXmpProperty>, IEnumerable
{
	int GetCount();
	[IndexerName("hots")]
	IXmpProperty this[int index]
	{
		get;
	}
	IXmpProperty[] ToArray();
	void Add(IXmpProperty property);
	void Remove(IXmpProperty property);
	void RemoveAt(int index);
}

#pragma warning restore 1591
