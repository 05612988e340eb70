/*
 * Builds an integer set from a list of objects by picking a backing set from the list's contents,
 * then forwards every count, list and lookup call to that backing set. Null or empty input gets an
 * empty set. A list of only ints gets a sorted array limited to 0..65535. A list of only
 * RangeEntry items gets a range set that maps codes by offset.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class IntSetWrapper : IntSetBase, ICountable
{
	private ICountable inner;

	private IntSetWrapper(ICountable set)
	{
		inner = set;
	}

	public static int FirstCode = IntSetBase.ewrv;
	public static int SecondCode = IntSetBase.ewrw;
	public static int ThirdCode = IntSetBase.ewrx;

	public override int Count2()
	{
		return ((IntSetBase)inner).Count2();
	}

	public override List<object> ToList()
	{
		return ((IntSetBase)inner).ToList();
	}

	public int Count()
	{
		return inner.Count();
	}

	public int ItemAt(int index)
	{
		return inner.ItemAt(index);
	}

	public static IntSetWrapper Create(List<object> items)
	{
		ICountable set;

		// The empty set is chosen before the type checks, which also return false on empty input,
		// so an empty list never reaches them.
		if (items == null || items.Count == 0)
		{
			set = new EmptyIntSet(items);
		}
		else if (IsIntList(items))
		{
			set = new SortedIntSet(items);
		}
		else if (IsRangeList(items))
		{
			set = new OffsetIntSet(items);
		}
		else
		{
			set = null;
		}

		return new IntSetWrapper(set);
	}

	private static bool IsIntList(List<object> items)
	{
		if (items == null || items.Count == 0)
			return false;

		// A single item that is not a boxed int makes the whole list fail this check.
		IValueCell<object> iterator = new ListIterator<object>(items);

		while (iterator.HasValue())
		{
			object item = iterator.GetValue();
			if (!(item is int))
				return false;
		}

		return true;
	}

	private static bool IsRangeList(List<object> items)
	{
		if (items == null || items.Count == 0)
			return false;

		IValueCell<object> iterator = new ListIterator<object>(items);

		while (iterator.HasValue())
		{
			object item = iterator.GetValue();
			if (!(item is IntSetBase.RangeEntry))
				return false;
		}

		return true;
	}

	private sealed class SortedIntSet : qus, ICountable
	{
		private int[] codes;

		public SortedIntSet(List<object> items)
		{
			Load(items);
		}

		public override List<object> ToList()
		{
			List<object> list = new List<object>();

			if (codes != null)
			{
				for (int i = 0, n = codes.Length; i < n; i++)
					list.Add(codes[i]);
			}

			return list;
		}

		public override int Count2()
		{
			if (codes == null)
				return 0;

			return codes.Length;
		}

		/// <summary>
		/// Array.BinarySearch returns a negative complement when the code is absent, and this
		/// collapses it to -1. The search relies on codes being in ascending order, which Load
		/// guarantees.
		/// </summary>
		public override int BinarySearchIndex(int code)
		{
			int index = Array.BinarySearch<int>(codes, code);

			if (index < 0)
				return -1;

			return index;
		}

		public int Count()
		{
			return Count2();
		}

		/// <summary>
		/// Despite its name, this takes a code and returns that code's position in the array, or -1
		/// if it is absent.
		/// </summary>
		public int ItemAt(int code)
		{
			return BinarySearchIndex(code);
		}

		/// <summary>
		/// Keeps only values strictly greater than the last kept one. For example, [3,5,5,2,7]
		/// stores [3,5,7]: the repeated 5 and the later 2 are skipped. Unsorted input therefore
		/// loses items instead of being sorted.
		/// </summary>
		private void Load(List<object> items)
		{
			int code;
			object item;
			int count = 0;
			int skipped = 0;

			int last;
			int[] result;
			IValueCell<object> iterator;

			int size = items.Count;
			last = -1;
			result = new int[size];

			iterator = new ListIterator<object>(items);

			while (iterator.HasValue())
			{
				item = iterator.GetValue();
				if (item is int)
				{
					code = (int)item;
					// Codes must fit in 0..65535; anything outside that range, or any non-int
					// item, aborts the load with an exception.
					if (code >= 0 && code < 65536)
					{
						if (code > last)
							result[count++] = last = code;
						else
							skipped++;
					}
					else
					{
						throw new Exception("Glyph out-of-range in coverage table: " + code);
					}
				}
				else
				{
					throw new Exception("INTERNAL ERROR, wrong item in glyph list: " + item);
				}
			}

			// Trims the array to the kept count so that Count2 and the binary search see only real
			// entries.
			if (count < result.Length)
				Array.Resize(ref result, count);

			codes = result;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append('{');
			for (int i = 0, n = codes.Length; i < n; i++)
			{
				if (i > 0)
					builder.Append(',');
				builder.Append(codes[i]);
			}
			builder.Append('}');
			return builder.ToString();
		}
	}

	private sealed partial class EmptyIntSet : egv, ICountable
	{
		/// <summary>
		/// Returns -1 for every lookup, the same not-found value SortedIntSet uses.
		/// </summary>
		public int Count()
		{
			return 0;
		}

		public int ItemAt(int index)
		{
			return -1;
		}
	}

	private sealed partial class OffsetIntSet : CharacterRangeMap, ICountable
	{
		/// <summary>
		/// Position of a code inside a range: with offset 10, start 100 and code 103, the result is
		/// 13.
		/// </summary>
		public override int MapRange(int code, int start, int offset)
		{
			return offset + code - start;
		}

		public int Count()
		{
			return GetLength();
		}

		public int ItemAt(int code)
		{
			return MapIndex(code);
		}
	}
}
