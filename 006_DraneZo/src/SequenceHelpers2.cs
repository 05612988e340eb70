/*
 * Provides eager versions of common sequence operations and a thread-pool parallel loop. Operators
 * that return sequences build the whole result up front in a List or array instead of yielding
 * lazily, so later changes to the source do not show in results already returned (Cast may return
 * its source itself). ParallelFor is the only member that uses threads: it shares one ActionHolder
 * among WorkItem objects, queues each on the ThreadPool with its own ManualResetEvent, and blocks
 * until every event is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

internal sealed class SequenceHelpers2
{
	/// <summary>
	/// Shared comparer for int keys, for example for Distinct; it hashes each value to itself.
	/// </summary>
	internal static SequenceHelpers2.IntComparer DefaultComparer = new SequenceHelpers2.IntComparer();

	/// <summary>
	/// Steps an enumerator to the end, so it walks the whole sequence even for sized collections; a
	/// null source counts as 0 instead of throwing.
	/// </summary>
	public static int Count<T>(global::System.Collections.Generic.IEnumerable<T> source)
	{
		int count = 0;
		if (source == null)
		{
			return count;
		}
		global::System.Collections.Generic.IEnumerator<T> enumerator = source.GetEnumerator();
		while (enumerator.MoveNext())
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// An empty sequence returns default(TSource), which callers cannot tell apart from a first
	/// element that equals the default; only a null source throws.
	/// </summary>
	public static TSource First<TSource>(System.Collections.Generic.IEnumerable<TSource> source)
	{
		if (source == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581116031));
		}
		global::System.Collections.Generic.IList<TSource> list = source as global::System.Collections.Generic.IList<TSource>;
		if (list != null)
		{
			if (list.Count <= 0)
			{
				return default(TSource);
			}
			return list[0];
		}
		using (global::System.Collections.Generic.IEnumerator<TSource> enumerator = source.GetEnumerator())
		{
			if (enumerator.MoveNext())
			{
				return enumerator.Current;
			}
		}
		return default(TSource);
	}

	/// <summary>
	/// Preserves source order and duplicates: [1,2,2,3] minus [3] gives [1,2,2]. A null other
	/// excludes nothing.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<T> Except<T>(System.Collections.Generic.IEnumerable<T> source, global::System.Collections.Generic.IEnumerable<T> other)
	{
		global::System.Collections.Generic.List<T> result = new global::System.Collections.Generic.List<T>();
		global::System.Collections.Generic.List<T> excluded = new global::System.Collections.Generic.List<T>();
		if (other != null)
		{
			excluded.AddRange(other);
		}
		foreach (T item in source)
		{
			// IndexOf is a linear scan using default equality, so cost grows with the product of
			// the two lengths.
			if (excluded.IndexOf(item) == -1)
			{
				result.Add(item);
			}
		}
		return result;
	}

	/// <summary>
	/// Stops at the first match; an empty source returns false without calling the predicate.
	/// </summary>
	public static bool Any<T>(System.Collections.Generic.IEnumerable<T> source, Predicate2<T> predicate)
	{
		foreach (T item in source)
		{
			if (!predicate(item))
			{
				continue;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies items into a new list in source order, unchanged.
	/// </summary>
	public static global::System.Collections.Generic.List<T> PairWithPrevious<T>(System.Collections.Generic.IEnumerable<T> source)
	{
		global::System.Collections.Generic.List<T> result = new global::System.Collections.Generic.List<T>();
		foreach (T item in source)
		{
			result.Add(item);
		}
		return result;
	}

	/// <summary>
	/// Walks the source twice, once through Count to size the array and once to fill it; a null
	/// source gives an empty array.
	/// </summary>
	public static T[] ToArray<T>(System.Collections.Generic.IEnumerable<T> source)
	{
		T[] result = new T[Count(source)];
		int index = 0;
		if (source == null)
		{
			return result;
		}
		foreach (T item in source)
		{
			result[index++] = item;
		}
		return result;
	}

	/// <summary>
	/// Runs action once per index in [from, to) on pool threads, concurrently and in any order.
	/// From 2 to 5 queues indices 2, 3 and 4 with three events; if from &gt;= to, nothing is queued
	/// and it returns at once.
	/// </summary>
	public static void ParallelFor(int from, int to, ActionHandler2<int> action)
	{
		SequenceHelpers2.ActionHolder holder = new SequenceHelpers2.ActionHolder();
		holder.Action = action;
		if (holder.Action == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581116016));
		}
		global::System.Collections.Generic.List<global::System.Threading.ManualResetEvent> signals = new global::System.Collections.Generic.List<global::System.Threading.ManualResetEvent>();
		for (int index = from; index < to; index++)
		{
			SequenceHelpers2.WorkItem workItem = new SequenceHelpers2.WorkItem();
			workItem.Holder = holder;
			workItem.Signal = new global::System.Threading.ManualResetEvent(false);
			// The index goes in boxed as callback state, so each call sees its own value, not the
			// changing loop variable.
			System.Threading.ThreadPool.QueueUserWorkItem(new global::System.Threading.WaitCallback(workItem.Execute), index);
			signals.Add(workItem.Signal);
		}
		// Every work item sets its event even when its action throws on a pool thread. Each event
		// is closed once it has signalled.
		foreach (global::System.Threading.ManualResetEvent signal in signals)
		{
			signal.WaitOne();
			signal.Close();
		}
	}

	/// <summary>
	/// With a null action the source is still enumerated, but nothing is done with the items.
	/// </summary>
	public static void ForEach<T>(System.Collections.Generic.IEnumerable<T> source, ActionHandler2<T> action)
	{
		foreach (T item in source)
		{
			if (action == null)
			{
				continue;
			}
			action(item);
		}
	}

	public static global::System.Collections.Generic.IEnumerable<TResult> Select<TResult, TInit>(System.Collections.Generic.IEnumerable<TInit> source, Converter2<TResult, TInit> selector)
	{
		global::System.Collections.Generic.List<TResult> result = new global::System.Collections.Generic.List<TResult>();
		foreach (TInit item in source)
		{
			result.Add(selector(item));
		}
		return result;
	}

	/// <summary>
	/// checked makes overflow throw OverflowException instead of wrapping: int.MaxValue plus 1
	/// throws. The long overload does the same.
	/// </summary>
	public static int Sum<T>(System.Collections.Generic.IEnumerable<T> source, hof<int, T> selector)
	{
		if (source == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581115909));
		}
		if (selector == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581115934));
		}
		int sum = 0;
		foreach (T item in source)
		{
			sum = checked(sum + selector(item));
		}
		return sum;
	}

	public static long Sum<T>(System.Collections.Generic.IEnumerable<T> source, hof<long, T> selector)
	{
		if (source == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581115923));
		}
		if (selector == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581115940));
		}
		long sum = 0L;
		foreach (T item in source)
		{
			sum = checked(sum + selector(item));
		}
		return sum;
	}

	/// <summary>
	/// Double addition is not checked; overflow gives infinity instead of an exception.
	/// </summary>
	public static double Sum<T>(System.Collections.Generic.IEnumerable<T> source, hof<double, T> selector)
	{
		if (source == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581115961));
		}
		if (selector == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder2.GetString(1581115954));
		}
		double sum = 0.0;
		foreach (T item in source)
		{
			sum += selector(item);
		}
		return sum;
	}

	/// <summary>
	/// A source that already implements IEnumerable&lt;TResult&gt; is returned as is; otherwise
	/// each element is cast into a new list, and a mismatched element throws InvalidCastException.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<TResult> Cast<TResult>(System.Collections.IEnumerable source)
	{
		if (source == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1581116103));
		}
		global::System.Collections.Generic.IEnumerable<TResult> typed = source as System.Collections.Generic.IEnumerable<TResult>;
		if (typed != null)
		{
			return typed;
		}
		global::System.Collections.Generic.List<TResult> result = new global::System.Collections.Generic.List<TResult>();
		foreach (object item in source)
		{
			result.Add((TResult)item);
		}
		return result;
	}

	/// <summary>
	/// Count 2 on [a,b,c,d] gives [c,d]; a count of zero or less keeps everything.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<T> Skip<T>(System.Collections.Generic.IEnumerable<T> source, int count)
	{
		int index = 0;
		global::System.Collections.Generic.List<T> result = new global::System.Collections.Generic.List<T>();
		foreach (T item in source)
		{
			if (index >= count)
			{
				result.Add(item);
			}
			index++;
		}
		return result;
	}

	/// <summary>
	/// Count comes before start. Trace for start 1, count 2 on [a,b,c,d]: a is skipped, b and c are
	/// added, and then the loop stops at 2 items. A count of 0 stops at the first item with nothing
	/// added.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<T> Slice<T>(System.Collections.Generic.IEnumerable<T> source, int count, int start)
	{
		int index = 0;
		global::System.Collections.Generic.List<T> result = new global::System.Collections.Generic.List<T>();
		foreach (T item in source)
		{
			if (index >= start)
			{
				result.Add(item);
			}
			if (result.Count == count)
			{
				break;
			}
			index++;
		}
		return result;
	}

	/// <summary>
	/// Range(3, 4) gives 3, 4, 5, 6; a count below 1 or a negative start is rejected.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<int> Range(int start, int count)
	{
		int[] result = new int[count];
		if (count < 1)
		{
			throw new global::System.ArgumentException(StringDecoder2.GetString(1581116134));
		}
		if (start < 0)
		{
			throw new global::System.ArgumentException(StringDecoder2.GetString(1581116034));
		}
		for (int index = 0; index < count; index++)
		{
			result[index] = start + index;
		}
		return result;
	}

	/// <summary>
	/// Range(0, 3, 5) gives 0, 5, 10; step may be zero or negative.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<int> Range(int start, int count, int step)
	{
		int[] result = new int[count];
		if (count < 1)
		{
			throw new global::System.ArgumentException(StringDecoder2.GetString(1581116134));
		}
		if (start < 0)
		{
			throw new global::System.ArgumentException(StringDecoder2.GetString(1581116034));
		}
		for (int index = 0; index < count; index++)
		{
			result[index] = start + index * step;
		}
		return result;
	}

	/// <summary>
	/// Dictionary keys act as the seen set and the string values carry nothing. A null item throws,
	/// because Dictionary keys cannot be null. Output order follows the dictionary's key
	/// enumeration.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<TSource> Distinct<TSource>(System.Collections.Generic.IEnumerable<TSource> source, global::System.Collections.Generic.IEqualityComparer<TSource> comparer)
	{
		global::System.Collections.Generic.Dictionary<TSource, string> seen = new global::System.Collections.Generic.Dictionary<TSource, string>(comparer);
		foreach (TSource item in source)
		{
			if (seen.ContainsKey(item))
			{
				continue;
			}
			seen.Add(item, string.Empty);
		}
		TSource[] result = new TSource[seen.Keys.Count];
		seen.Keys.CopyTo(result, 0);
		return result;
	}

	/// <summary>
	/// Requires an exact runtime type, so a subclass gives false; a null value throws at GetType.
	/// </summary>
	private static bool IsOfType<T>(T value, global::System.Type type)
	{
		System.Type actualType = value.GetType();
		System.Type expectedType = type;
		bool matches = actualType == expectedType;
		return matches;
	}

	/// <summary>
	/// collectionSelector gets each item with its zero-based position, and resultSelector pairs
	/// that item with each element it produced.
	/// </summary>
	private static global::System.Collections.Generic.IEnumerable<TResult> SelectMany<TSource, TCollection, TResult>(System.Collections.Generic.IEnumerable<TSource> source, BinaryOperation3<TSource, int, System.Collections.Generic.IEnumerable<TCollection>> collectionSelector, BinaryOperation3<TSource, TCollection, TResult> resultSelector)
	{
		int index = 0;
		global::System.Collections.Generic.List<TResult> result = new global::System.Collections.Generic.List<TResult>();
		foreach (TSource item in source)
		{
			foreach (TCollection element in collectionSelector(item, index++))
			{
				result.Add(resultSelector(item, element));
			}
		}
		return result;
	}

	/// <summary>
	/// Adapts a one-argument projection to the item-and-index shape, ignoring the index.
	/// </summary>
	private sealed class SelectorHolder<T0, T1>
	{
		public Projection<T0, System.Collections.Generic.IEnumerable<T1>> Selector;

		internal System.Collections.Generic.IEnumerable<T1> Project(T0 item, int index)
		{
			System.Collections.Generic.IEnumerable<T1> result = this.Selector(item);
			return result;
		}
	}

	/// <summary>
	/// Identity returns its second argument unchanged; Instance is a shared instance.
	/// </summary>
	[global::System.Serializable]
	private sealed class IdentitySelector<T0, T1>
	{
		public static BinaryOperation3<T0, T1, T1> Combine;

		public static readonly global::SequenceHelpers2.IdentitySelector<T0, T1> Instance = new SequenceHelpers2.IdentitySelector<T0, T1>();

		internal T1 Identity(T0 first, T1 second)
		{
			return second;
		}
	}

	private sealed class WorkItem
	{
		public global::System.Threading.ManualResetEvent Signal;

		public global::SequenceHelpers2.ActionHolder Holder;

		/// <summary>
		/// Unboxes the index that ParallelFor passed as state; Signal is the event ParallelFor
		/// waits on.
		/// </summary>
		internal void Execute(object state)
		{
			try
			{
				this.Holder.Action((int)state);
			}
			finally
			{
				this.Signal.Set();
			}
		}
	}

	/// <summary>
	/// Equal ints hash equally because GetHashCode returns the value itself.
	/// </summary>
	internal sealed class IntComparer : global::System.Collections.Generic.IEqualityComparer<int>
	{
		public bool Equals(global::System.Int32 x, global::System.Int32 y)
		{
			return x == y;
		}

		public global::System.Int32 GetHashCode(global::System.Int32 value)
		{
			return value;
		}
	}

	/// <summary>
	/// Gives every WorkItem of one ParallelFor call the same delegate.
	/// </summary>
	private sealed class ActionHolder
	{
		public global::ActionHandler2<int> Action;
	}
}
