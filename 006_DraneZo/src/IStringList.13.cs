/*
 * COM-visible, enumerable string list with a title and a long total length. It has a read-only int
 * indexer named Item and adds or removes entries by value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Full)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetTitle();

	long GetTotalLength();

	/// <summary>
	/// The indexer has only a getter, so Add and Remove are the only mutators declared here.
	/// </summary>
	[IndexerName("Item")]
	string this[int pos]
	{
		get;
	}

	void Add(string value);

	void Remove(string value);
}
