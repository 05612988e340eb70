/*
 * COM-visible enumerable list of string tokens with a combined value, a long length, positional
 * access and token add and remove.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1 | VersionLevel.Level2)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetValue();

	long GetLength();

	/// <summary>
	/// IndexerName exposes this indexer as a property named Item to languages without indexers.
	/// </summary>
	[IndexerName("Item")]
	string this[int index]
	{
		get;
	}

	void Add(string token);

	void Remove(string token);
}
