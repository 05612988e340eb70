/*
 * Scriptable, COM-visible list of nrn style sheets, exposed to SvgElement as StyleSheetList. It
 * has a read-only length and item indexer named "length" and "item", and it also enumerates nrn
 * values directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("StyleSheetList")]
[ElementKind(ApiLevel.Full)]
internal interface IStyleSheetList : IEnumerable<nrn>, IEnumerable
{
	[SvgElement("length")]
	int Length
	{
		get;
	}

	[System.Runtime.CompilerServices.IndexerName("Item")]
	[SvgElement("item")]
	nrn this[int num]
	{
		get;
	}
}
