/*
 * Small sequence helpers built on plain enumeration. Range builds its whole list at once, while
 * Count, Min, Max and ForEachOrElse each walk the source on the call. Segment, Traverse, Append
 * and Prepend are lazy and run only as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Trimmed functional operations over sequences for internal use.
/// </summary>
internal static partial class SequenceHelpers
{
	public static IEnumerable<T> Empty<T>()
	{
		return new T[0];
	}

	public static IEnumerable<T> Singleton<T>( T item )
	{
		return new[] { item };
	}

	public static T First<T>( this IEnumerable<T> source )
	{
		var enumerator = source.GetEnumerator();

		if (enumerator.MoveNext())
		{
			return enumerator.Current;
		}

		// An empty sequence throws instead of returning a default.
		throw new ArgumentException();
	}

	public static int Count<T>( this IEnumerable<T> source )
	{
		IList<T> list;

		// A list reports its count directly; any other sequence is walked once to its end.
		if ((list = source as IList<T>) != null)
		{
			return list.Count;
		}

		int num = 0;

		using (var e = source.GetEnumerator())
		{
			while (e.MoveNext())
			{
				num++;
			}
		}

		return num;
	}

	public static IEnumerable<int> Range( int count )
	{
		return Range(0, count);
	}

	public static IEnumerable<int> Range( int start, int count )
	{
		return Range(start, count, 1);
	}

	public static IEnumerable<int> Range( int start, int count, int step )
	{
		long num;

		// The last value, start+count-1, is computed as a long so that the check itself cannot
		// overflow.
		if (count < 0 || (num = (long) start + count - 1) > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580462238));
		}

		var list = new List<int>();

		// i moves by step but stays below count: Range(5, 7, 3) yields 5, 8, 11.
		for (var i = 0; i < count; i += step)
		{
			list.Add(start + i);
		}

		return list;
	}

	public static T Min<T>( this IEnumerable<T> source, T defaultValue ) where T : IComparable<T>
	{
		// On a tie the later element wins, because a CompareTo result of 0 picks y.
		Func<T, T, T> min = (x, y)=>x.CompareTo(y) < 0 ? x : y;

		using (var enumerator = source.GetEnumerator())
		{
			if (!enumerator.MoveNext())
			{
				return defaultValue;
			}

			var result = enumerator.Current;

			while (enumerator.MoveNext())
			{
				result = min(result, enumerator.Current);
			}

			return result;
		}
	}

	public static T Max<T>( this IEnumerable<T> source, T defaultValue ) where T : IComparable<T>
	{
		Func<T, T, T> max = (x, y)=>x.CompareTo(y) > 0 ? x : y;

		using (var enumerator = source.GetEnumerator())
		{
			if (!enumerator.MoveNext())
			{
				return defaultValue;
			}

			var result = enumerator.Current;

			while (enumerator.MoveNext())
			{
				result = max(result, enumerator.Current);
			}

			return result;
		}
	}

	public static IEnumerable<T> Segment<T>( this IEnumerable<T> source, Tuple<int, int> range )
	{
		int skip = range.Item1;
		int remainingCount = range.Item2;
		int index = 0;

		foreach (var item in source)
		{
			// Example: items 0..9 with range (2, 3) skip 0 and 1, yield 2, 3, 4, then stop without
			// reading further.
			if (index++ < skip)
			{
				continue;
			}

			if (remainingCount-- > 0)
			{
				yield return item;
			}
			else
			{
				yield break;
			}
		}
	}

	public static IEnumerable<T> Append<T>( this IEnumerable<T> source, T item )
	{
		return Enumerable.Concat(source, new[] { item });
	}

	public static IEnumerable<T> Prepend<T>( this IEnumerable<T> source, T item )
	{
		return Enumerable.Concat(new[] { item }, source);
	}

	public static void ForEachOrElse<TSource>( this IEnumerable<TSource> source, Func<TSource, bool> predicate, Action action )
	{
		foreach (var item in source)
		{
			// The action runs only when every item passes, which includes an empty source; the
			// first item that fails ends the call without running it.
			if (predicate(item))
			{
				continue;
			}

			return;
		}

		action();
	}

	public static IEnumerable<T> Traverse<T>( this IEnumerable<T> source, Func<T, IEnumerable<T>> children )
	{
		// The stack starts with the last source item on top, and children are pushed in order, so
		// siblings come out in reverse and the walk is depth-first. The children of an item are
		// requested only after that item has been yielded.
		var stack = new Stack<T>(source);

		while (stack.Any())
		{
			var current = stack.Pop();

			yield return current;

			foreach (var child in children(current))
			{
				stack.Push(child);
			}
		}
	}
}
