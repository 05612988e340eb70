/*
 * Walks an ArrayList by index for non-generic enumeration, starting one step before the first
 * element at -1.
 */
using System;
using System.Collections;
using System.Diagnostics;

internal sealed class ArrayListEnumerator : IEnumerator
{
	public ArrayListEnumerator(ArrayList list)
	{
		this.list = list;
	}

	public bool MoveNext()
	{
		this.position++;
		return this.position < this.list.Count;
	}

	public void Reset()
	{
		this.position = -1;
	}

	public object Current
	{
		get
		{
			// Before the first MoveNext, or after it has returned false, the index is outside the
			// list, and the resulting ArgumentOutOfRangeException becomes
			// InvalidOperationException.
			try
			{
				return this.list[this.position];
			}
			catch (global::System.ArgumentOutOfRangeException)
			{
				throw new global::System.InvalidOperationException();
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList list;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int position = -1;
}
