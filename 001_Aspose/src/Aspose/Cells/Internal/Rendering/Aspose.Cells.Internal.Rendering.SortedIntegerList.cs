/*
 * Keeps int keys and object values in two parallel arrays sorted by key. Lookups binary-search the
 * first _size slots, and insertions and removals shift the tails of both arrays. Insert calls
 * EnsureCapacity when the arrays are full, and the arrays then double. Add rejects a duplicate
 * key, while the indexer setter replaces the value. The getter returns null for a missing key, so
 * it cannot distinguish a missing key from a stored null.
 */
using System;
using System.Collections;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>Java-style sorted list of integer keys and objects as values.</summary>
	internal class SortedIntegerList
	{
		public SortedIntegerList()
		{
			keys = new int[_defaultCapacity];
			values = new object[_defaultCapacity];
		}

		public SortedIntegerList(int initialCapacity)
		{
			if (initialCapacity < 0)
				throw new ArgumentOutOfRangeException("initialCapacity");

			keys = new int[initialCapacity];
			values = new object[initialCapacity];
		}

		public void Add(int key, object value)
		{
			// A negative result is taken as the bitwise complement of the insertion point, which
			// ~i recovers.
			int i = ArrayUtil.BinarySearch(keys, 0, _size, key);

			if (i >= 0)
				throw new ArgumentException("duplicate");
			else
				Insert(~i, key, value);
		}

		public int Capacity
		{
			get
			{
				return keys.Length;
			}
			set
			{
				// A capacity below _size throws, and a capacity of 0 resets both arrays to the
				// default 16 slots instead of leaving them empty.
				if (value != keys.Length )
				{
					if (value < _size)
						throw new ArgumentOutOfRangeException("value");

					if (value > 0)
					{
						int[] newKeyList = new int[value];
						object[] newValueList = new object[value];
						if (_size > 0)
						{
							Array.Copy(keys, 0, newKeyList, 0, _size);
							Array.Copy(values, 0, newValueList, 0, _size);
						}
						keys = newKeyList;
						values = newValueList;
					}
					else
					{
						keys = new int[_defaultCapacity];
						values = new object[_defaultCapacity];
					}
				}
			}
		}

		public int Count
		{
			get
			{
				return _size;
			}
		}

		public void Clear()
		{
			_size = 0;
			keys = new int[_defaultCapacity];
			values = new object[_defaultCapacity];
		}


		public bool Contains(int key)
		{
			return IndexOfKey(key) >= 0;
		}

		public bool ContainsKey(int key)
		{
			return IndexOfKey(key) >= 0;
		}

		public bool ContainsValue(object  value)
		{
			return IndexOfValue(value) >= 0;
		}

		public void CopyTo(Array array, int index)
		{
			for (int i = 0; i < Count; i++)
			{
				// Writes one DictionaryEntry per pair in key order, starting at array[index].
				DictionaryEntry entry = new DictionaryEntry(keys[i], values[i]);
				array.SetValue(entry, i + index);
			}
		}

		private void EnsureCapacity(int min)
		{
			// Doubles the current length, e.g. from 16 to 32; an empty array grows to 16 instead.
			int num = (keys.Length == 0) ? _defaultCapacity : (keys.Length * 2);
			if (num < min)
				num = min;
			Capacity = num;
		}

		public object GetByIndex(int index)
		{
			if (index < 0 || index >= _size)
				throw new ArgumentOutOfRangeException("index");
			return values[index];
		}

		public int GetKey(int index)
		{
			if (index < 0 || index >= _size)
				throw new ArgumentOutOfRangeException("index");
			return keys[index];
		}


		public object this[int key]
		{
			get
			{
				int i = IndexOfKey(key);
				return (i >= 0) ? values[i] : null;
			}
			set
			{
				int i = ArrayUtil.BinarySearch(keys, 0, _size, key);

				if (i >= 0)
				{
					values[i] = value;
				}
				else
					Insert(~i, key, value);
			}
		}

		public int IndexOfKey(int key)
		{
			int index = ArrayUtil.BinarySearch(keys, 0, _size, key);
			return index >= 0 ? index : -1;
		}

		public int IndexOfValue(object  value)
		{
			// Linear search over the used slots, comparing values by Equals.
			return Array.IndexOf<object>(values, value, 0, _size);
		}

		private void Insert(int index, int key, object value)
		{
			if ( _size == keys.Length)
				EnsureCapacity(_size + 1);
			// Shifts the tail one slot right in both arrays to open the slot at index; an append
			// at the end needs no shift.
			if (index < _size )
			{
				Array.Copy(keys, index, keys, index + 1, _size - index);
				Array.Copy(values, index, values, index + 1, _size - index);
			}
			keys[index] = key;
			values[index] = value;
			_size++;
		}


		/// <summary>Removes the value at the given index.</summary>
		public void RemoveAt(int index)
		{
			if (index < 0 || index >= _size)
				throw new ArgumentOutOfRangeException("index");

			// The tail is moved left over the removed slot, and then the vacated last slot is
			// cleared.
			_size--;
			if (index < _size)
			{
				Array.Copy(keys, index + 1, keys, index, _size - index);
				Array.Copy(values, index + 1, values, index, _size - index);
			}
			// Release references
			keys[_size] = 0;
			values[_size] = null;
		}

		/// <summary>Removes the value with the given key.</summary>
		public void Remove(int key)
		{
			int i = IndexOfKey(key);
			if (i >= 0)
				RemoveAt(i);
		}

		public void SetByIndex(int index, object value)
		{
			if (index < 0 || index >= _size)
				throw new ArgumentOutOfRangeException("index");

			values[index] = value;
		}


		public void TrimToSize()
		{
			// With no items this resets to the default 16 slots, not to zero.
			Capacity = _size;
		}

		int[] keys;
		Object[] values;
		int _size;
		const int _defaultCapacity = 16;
	}
}
