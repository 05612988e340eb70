/*
 * Keeps two parallel integer lists that share one starting capacity. Callers fill them through the
 * returned live lists, and only the first list decides Count.
 */
using System.Collections.Generic;

internal sealed class NodeSequence
{
	private List<int> firstValues;

	private List<int> secondValues;

	internal NodeSequence(int f)
	{
		firstValues = new List<int>(f);
		secondValues = new List<int>(f);
	}

	internal int Count()
	{
		int count = firstValues.Count;
		return count;
	}

	internal List<int> GetFirstValues()
	{
		List<int> result = firstValues;
		return result;
	}

	internal List<int> GetSecondValues()
	{
		List<int> result = secondValues;
		return result;
	}

	/// <summary>
	/// Empties both lists and drops them, so any later call on this instance throws
	/// NullReferenceException.
	/// </summary>
	internal void Clear()
	{
		firstValues.Clear();
		firstValues = null;
		secondValues.Clear();
		secondValues = null;
	}
}
