using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class PairList<TKey, TElement> : IEnumerable<IKeyedGroup<TKey, TElement>>, IEnumerable, IGroupLookup<TKey, TElement>
{
	internal sealed partial class PairSequence : IKeyedGroup<TKey, TElement>, IEnumerable<TElement>, IEnumerable, IList<TElement>, ICollection<TElement>
	{
		/// <summary>
		/// Doubles capacity when full; checked makes a growth past int range throw rather than
		/// wrap, and an empty backing array would never grow.
		/// </summary>
		internal void Append(TElement item)
		{
			if (items.Length == count)
			{
				Array.Resize(ref items, checked(count * 2));
			}
			items[count] = item;
			count++;
		}

		public IEnumerator<TElement> GetEnumerator()
		{
			// Enumerates a copy of the first count items, so appending during enumeration does not
			// disturb the loop.
			List<TElement> list = new List<TElement>();
			for (int i = 0; i < count; i++)
			{
				list.Add(items[i]);
			}
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		[SpecialName]
		public TKey Key()
		{
			return key;
		}

		int ICollection<TElement>.Count
		{
			get
			{
				return count;
			}
		}

		/// <summary>
		/// The group is read-only to callers; only Append adds items.
		/// </summary>
		bool ICollection<TElement>.IsReadOnly
		{
			get
			{
				return true;
			}
		}

		void ICollection<TElement>.Add(TElement item)
		{
			throw new NotSupportedException();
		}

		void ICollection<TElement>.Clear()
		{
			throw new NotSupportedException();
		}

		bool ICollection<TElement>.Contains(TElement item)
		{
			// Searches only the filled part, so spare capacity slots never match.
			return Array.IndexOf(items, item, 0, count) >= 0;
		}

		void ICollection<TElement>.CopyTo(TElement[] array, int arrayIndex)
		{
			// Copies only count items; the destination must have room from arrayIndex.
			Array.Copy(items, 0, array, arrayIndex, count);
		}

		bool ICollection<TElement>.Remove(TElement item)
		{
			throw new NotSupportedException();
		}

		int IList<TElement>.IndexOf(TElement item)
		{
			return Array.IndexOf(items, item, 0, count);
		}

		void IList<TElement>.Insert(int index, TElement item)
		{
			throw new NotSupportedException();
		}

		void IList<TElement>.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		TElement IList<TElement>.this[int index]
		{
			get
			{
				if (index < 0 || index >= count)
				{
					throw new ArgumentOutOfRangeException(StringTable.GetString(-320758450));
				}
				return items[index];
			}
			set
			{
				throw new NotSupportedException();
			}
		}
	}
}
