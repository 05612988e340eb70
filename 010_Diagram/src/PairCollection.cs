/*
 * Typed list of NamePair3 items on top of CollectionBase. Add wraps two strings in a pair and the
 * indexer casts items back. AddAll and AppendAll behave identically, appending every item of
 * another collection in order.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class PairCollection : System.Collections.CollectionBase
{
	public PairCollection()
	{
	}

	internal void Add(string e, string f)
	{
		NamePair3 i = new NamePair3(e, f);
		InnerList.Add(i);
	}

	internal void AddAll(PairCollection e)
	{
		InnerList.AddRange(e);
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public NamePair3 this[int e]
	{
		get
		{
			return (NamePair3)InnerList[e];
		}
	}

	public void AppendAll(PairCollection e)
	{
		InnerList.AddRange(e);
	}
}
