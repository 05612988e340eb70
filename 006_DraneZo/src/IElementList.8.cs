/*
 * Indexed, enumerable list of IXmpFieldProvider items, with a count, conversion to an array,
 * adding, and removal by item or by index.
 */
using System.Collections.Generic;

interface IElementList : IEnumerable<IXmpFieldProvider>
{
	int GetCount();

	IXmpFieldProvider this[int p0] { get; }

	IXmpFieldProvider[] ToArray();

	void Add(IXmpFieldProvider p0);

	void Remove(IXmpFieldProvider p0);

	void RemoveAt(int p0);
}
