/*
 * Enumerates the entries of a QueryParameters as new two-element string arrays, starting before
 * the first entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class PairEnumerator : IEnumerator<string[]>, IEnumerator, IDisposable
{
	private QueryParameters parameters;

	private readonly int count;

	private int index = -1;

	internal PairEnumerator(QueryParameters collection)
	{
		parameters = collection;
		// The count is taken once here, so entries added after construction are not enumerated.
		count = collection.entries.Count;
	}

	public void Dispose()
	{
		parameters = null;
	}

	public bool MoveNext()
	{
		index++;
		return index < count;
	}

	public void Reset()
	{
		index = -1;
	}

	public string[] Current
	{
		get
		{
			// Current is null before the first MoveNext and after the last entry.
			if (index != -1 && index < count)
			{
				return new string[2]
				{
					parameters.entries[index].Item1,
					parameters.entries[index].Item2
				};
			}
			return null;
		}
	}

	object IEnumerator.Current => Current;
}
