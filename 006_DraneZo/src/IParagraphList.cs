/*
 * Read-only enumerable of IResourceInfo with a count, an integer indexer and lookup by name;
 * IndexerName changes the indexer's compiled name from Item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IParagraphList : IEnumerable<IResourceInfo>, IEnumerable
{
	int GetCount();

	[IndexerName("hjll")]
	IResourceInfo this[int index]
	{
		get;
	}

	IResourceInfo GetByName(string name);
}
