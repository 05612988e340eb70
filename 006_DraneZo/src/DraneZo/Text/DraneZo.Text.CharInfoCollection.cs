using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a collection of <see cref="CharInfo">CharInfo</see> items.
	/// </summary>
	public sealed class CharInfoCollection : ICollection<CharInfo>, IEnumerable<CharInfo>, IEnumerable
	{
		private readonly TextSegment text;

		private Dictionary<int, CharInfo> fastInfos = new Dictionary<int, CharInfo>();

		private readonly object sync = new object();

		internal CharInfoCollection(TextSegment text)
		{
			this.text = text;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		/// <summary>
		/// Returns an enumerator for the characters.
		/// </summary>
		public IEnumerator<CharInfo> GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		/// <summary>
		/// Count of characters
		/// </summary>
		public int Count => text.Text.Length;

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot => sync;

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized.
		/// </summary>
		public bool IsSynchronized => false;

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly => true;

		/// <summary>
		/// Copies the characters to the array starting at the given index.
		/// </summary>
		public void CopyTo(CharInfo[] array, int index)
		{
			// Writes Count items starting at index; the array needs room for index + Count
			// elements or SetValue throws.
			foreach (CharInfo item in this)
			{
				array.SetValue(item, index++);
			}
		}

		/// <summary>
		/// Not supported; the collection is read-only.
		/// </summary>
		public void Add(CharInfo item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported; the collection is read-only.
		/// </summary>
		public void Clear()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Determines whether the collection contains the given item.
		/// </summary>
		public bool Contains(CharInfo item)
		{
			foreach (CharInfo inf in this)
			{
				// Uses ==; since the indexer caches per index, an item taken from this collection
				// matches itself.
				if (item == inf)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// This simbol
		/// </summary>
		public CharInfo this[int index]
		{
			get
			{
				// Indices are one-based: valid values run from 1 to Count, where Count is the
				// segment's text length, and 0 is rejected.
				if (index <= 0 || index > Count)
				{
					throw new IndexOutOfRangeException(ResourceStrings.GetString(936941104));
				}
				// Each CharInfo is built once per index and cached, so later reads of the same
				// index return the same instance without asking the segment again.
				if (fastInfos.ContainsKey(index))
				{
					return fastInfos[index];
				}
				CharInfo result = text.GetCharInfo(index);
				fastInfos[index] = result;
				return fastInfos[index];
			}
		}

		/// <summary>
		/// Not supported; the collection is read-only.
		/// </summary>
		public bool Remove(CharInfo item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Walks positions 1 to Count through the indexer, so a full enumeration also fills the
		/// cache.
		/// </summary>
		private sealed class CharInfoEnumerator : IEnumerator<CharInfo>, IDisposable, IEnumerator
		{
			private int index;

			private readonly CharInfoCollection collection;

			public CharInfoEnumerator(CharInfoCollection collection)
			{
				this.collection = collection;
			}

			public bool MoveNext()
			{
				// index starts at 0, before the first item, and after each MoveNext equals the
				// one-based position of Current; for Count 3 it yields 1, 2, 3, then false.
				if (index >= collection.Count)
				{
					return false;
				}
				index++;
				return true;
			}

			public void Reset()
			{
				index = 0;
			}

			object IEnumerator.Current => Current;

			public CharInfo Current
			{
				get
				{
					// Before the first MoveNext or after Reset there is no current item.
					if (index <= 0)
					{
						throw new InvalidOperationException();
					}
					return collection[index];
				}
			}

			public void Dispose()
			{
			}
		}
	}
}
