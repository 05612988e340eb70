/*
 * COM-visible enumerable string list with a combined value, a long length, index access, and add
 * and remove by item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
[ComVisible(true)]
[jcd((oad)3)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetValue();
	long GetLength();
	/// <summary>
	/// IndexerName sets the indexer's property name to Item for callers outside C#.
	/// </summary>
	[IndexerName("Item")]
	string this[int index] { get; }
	void Add(string item);
	void Remove(string item);
}
