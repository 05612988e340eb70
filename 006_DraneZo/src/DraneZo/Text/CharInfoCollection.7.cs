using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents collection of character information.
	/// </summary>
	public sealed class CharInfoCollection : ICollection<CharInfo>
	{
		private TextSegment _segment;
		private zns<int, CharInfo> _charInfos = new zns<int, CharInfo>();
		private readonly object _syncRoot = new object();
	
		/// <summary>
		/// Returns character information at specified position.
		/// </summary>
		public CharInfo this[int index]
		{
			get
			{
				// Indexing is one-based: valid positions are 1 through Count inclusive, so 0 and
				// negative values throw.
				if (index <= 0 || index > Count)
				{
					throw new IndexOutOfRangeException("Index is out of range. Should be greater than zero and less than collection count.");
				}
				// Entries are built on first access and cached by position, so later reads of the
				// same position return the same instance.
				if(!_charInfos.ContainsKey(index))
				{
					CharInfo item = _segment.hfbm(index);
					_charInfos[index] = item;
				}
				return _charInfos[index];
			}
		}

		internal CharInfoCollection(TextSegment segment)
		{
			_segment = segment;
		}

		#region ICollection<CharInfo> Members

		/// <summary>
		/// Gets number of characters.
		/// </summary>
		public int Count
		{
			// Count follows the segment's current text length and is not stored.
			get { return _segment.Text.Length; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot
		{
			get { return _syncRoot; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized (thread safe).
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return true; }
		}

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
			return new CharInfoEnumerator(this);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public IEnumerator<CharInfo> GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}
		
		/// <summary>
		/// Copies elements of the collection to an array
		/// </summary>
		public void CopyTo(CharInfo[] array, int index)
		{
			// Writes Count items starting at index, so the array needs that many free slots from
			// index on.
			foreach (CharInfo item in this)
			{
				array.SetValue(item, index++);
			}
		}

		/// <summary>
		/// This operation is not supported.
		/// </summary>
		public void Add(CharInfo item)
		{
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// This operation is not supported.
		/// </summary>
		public void Clear()
		{
            throw new NotSupportedException();			
		}
		
		/// <summary>
		/// Returns a value indicating whether element is present in the collection.
		/// </summary>
		public bool Contains(CharInfo item)
		{
			foreach (CharInfo element in this)
			{
				// Reference equality only: a different CharInfo instance with equal values is not
				// found.
				if ((object)item == (object)element)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// This operation is not supported.
		/// </summary>
		public bool Remove(CharInfo item)
		{
			throw new NotSupportedException();
		}

		#endregion

        /// <summary>
        /// Walks positions 1..Count through the indexer, so a full enumeration fills the whole
        /// cache.
        /// </summary>
        private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
		{
			private CharInfoCollection _collection;
			private int _index;

            public CharInfoEnumerator(CharInfoCollection collection)
			{
				_collection = collection;
			}

			#region IEnumerator<CharInfo> Members

			public bool MoveNext()
			{
				// _index starts at 0 and is incremented before any read, so the first Current is
				// position 1 and the last is Count.
				if (_index >= _collection.Count)
				{
					return false;
				}
				_index++;
				return true;
			}
			
			public void Reset()
			{
				_index = 0;
			}
			
			object IEnumerator.Current
			{
				get { return Current; }
			}
			
			public CharInfo Current
			{
				get
				{
					// Reading Current before the first MoveNext, or after Reset, throws.
					if (_index <= 0)
					{
						throw new InvalidOperationException();
					}
					return _collection[_index];
				}
			}
			
			#endregion
			
			#region IDisposable Members
			
			public void Dispose()
			{
			}
			
			#endregion
		}
	}
}
