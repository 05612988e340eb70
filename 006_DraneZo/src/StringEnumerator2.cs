/*
 * Wraps a non-generic enumerator and casts each current item to string, so a non-string item
 * throws InvalidCastException when read; Dispose only drops the reference.
 */
using System;
using System.Collections;

internal sealed class StringEnumerator2 : System.Collections.Generic.IEnumerator<string>, System.IDisposable, System.Collections.IEnumerator
{
	public StringEnumerator2(System.Collections.IEnumerable items)
	{
		enumerator = items.GetEnumerator();
	}

	public string Current => (string)enumerator.Current;

	object System.Collections.IEnumerator.Current => Current;

	public bool MoveNext()
	{
		return enumerator.MoveNext();
	}

	public void Reset()
	{
		enumerator.Reset();
	}

	public void Dispose()
	{
		enumerator = null;
	}

	private System.Collections.IEnumerator enumerator;
}
