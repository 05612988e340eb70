/*
 * A COM-visible, enumerable list of strings with joined text, a long length, indexed reads, and
 * adding and removing by value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess(AccessFlags.All)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetText();

	long GetLength();

	/// <summary>
	/// IndexerName makes this indexer appear as a property named Item to COM and to other
	/// languages.
	/// </summary>
	[IndexerName("Item")]
	string this[int index]
	{
		get;
	}

	void Add(string p0);

	void Remove(string p0);
}
