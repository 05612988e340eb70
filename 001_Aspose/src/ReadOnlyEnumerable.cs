/*
 * Wraps a non-null sequence and exposes only enumeration. Each GetEnumerator call goes straight to
 * the wrapped source, so later changes to it show through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

internal sealed class ReadOnlyEnumerable<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly System.Collections.Generic.IEnumerable<T> items;

	internal ReadOnlyEnumerable(System.Collections.Generic.IEnumerable<T> source)
	{
		if (source == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301654756));
		}
		items = source;
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return items.GetEnumerator();
	}
	public System.Collections.Generic.IEnumerator<T> GetEnumerator()
	{
		return items.GetEnumerator();
	}
}
