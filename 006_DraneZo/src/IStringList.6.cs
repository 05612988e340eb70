/*
 * COM-visible enumerable string list with a name, a long length, an int indexer, and add and
 * remove by value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Dom)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetName();

	long GetLength();

	string this[int p0] { get; }

	void AddItem(string p0);

	void RemoveItem(string p0);
}
