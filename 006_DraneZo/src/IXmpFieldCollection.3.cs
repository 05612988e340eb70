/*
 * A collection of XMP properties that can be enumerated, read by string name, listed as an
 * XmpField array and removed by name.
 */
using DraneZo;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IXmpFieldCollection : IXmpProperty, IXmlNodeHolder, IItemList2, IEnumerable<IXmpProperty>, System.Collections.IEnumerable
{
	[IndexerName("Item")]
	IXmpProperty this[string p0]
	{
		get;
	}

	XmpField[] GetFields();

	void Remove(string p0);
}
