/*
 * COM-visible, enumerable string list with indexed access, a first item, add and remove, and a
 * total length returned as a long.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetFirst();

	long GetTotalLength();

	string this[int index]
	{
		get;
	}

	void Add(string value);

	void Remove(string value);
}
