using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Class, which consists collection of char info objects for a TextSegment object
	/// </summary>
	public sealed class CharInfoCollection : ICollection<CharInfo>
	{

		private TextSegment _textSegment;
		/// <summary>
		/// Cache of CharInfo objects keyed by their 1-based index. The indexer fills it lazily, so
		/// repeated reads of one index return the same instance and changes made to it are kept.
		/// </summary>
		private Dictionary2<int, CharInfo> _dict = new Dictionary2<int, CharInfo>();
		private readonly object _syncRoot = new object();

		internal CharInfoCollection(TextSegment textSegment)
		{
			_textSegment = textSegment;
		}

		/// <summary>
		/// Checks if collection contains specific CharInfo object
		/// </summary>
		/// <param name="item">CharInfo object</param>
		/// <returns>True if collection contains specific CharInfo object</returns>
		public bool Contains(CharInfo item)
		{
			// Matches by reference only, so an equal-looking CharInfo that came from elsewhere is
			// not found. Enumerating here creates and caches every entry not yet read.
			foreach (CharInfo info in this)
			{
				if (ReferenceEquals(item, info))
					return true;
			}
			return false;
		}

		#region ICollection<CharInfo> Members

		/// <summary>
		/// Gets current count of CharInfo in collection. It always equals to Text length.
		/// </summary>
		public Int32 Count
		{
			// Follows the segment's current text length, not the cache size. Entries are created
			// on demand, so Count can exceed the number cached.
			get { return _textSegment.Text.Length; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot
		{
			get { return _syncRoot; }
		}

		/// <summary>
		/// Returns always false.
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Returns always true.
		/// </summary>
		/// <returns>True</returns>
		public bool IsReadOnly
		{
			get { return true; }
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
		{
			private int _index = 0;
			private CharInfoCollection _charInfoCollection;

			public CharInfoEnumerator(CharInfoCollection charInfoCollection)
			{
				_charInfoCollection = charInfoCollection;
			}

			public bool MoveNext()
			{
				// _index 0 means "before the first item". Each call moves to 1..Count to match the
				// 1-based indexer, so text "abc" yields indices 1, 2, 3 and the fourth call
				// returns false.
				if (_index < _charInfoCollection.Count)
				{
					_index++;
					return true;
				}
				return false;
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
					// Index 0 means MoveNext has not been called yet, either since creation or
					// since Reset.
					if (_index > 0)
						return _charInfoCollection[_index];
					throw new InvalidOperationException();
				}
			}

			public void Dispose()
			{
			}
		}

		/// <summary>
		/// Returns IEnumerator[CharInfo] object, that can be used for iterating char info collection
		/// </summary>
		/// <returns>IEnumerator[CharInfo]</returns>
		public IEnumerator<CharInfo> GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		#endregion

		/// <summary>
		/// Copies all CharInfo objects to specified array from specified index.
		/// </summary>
		/// <param name="array">Receiving array</param>
		/// <param name="index">Start index</param>
		public void CopyTo(CharInfo[] array, int index)
        {
			CharInfo charInfo = null;

			foreach (CharInfo item in this)
			{
				charInfo = item;
				// The array needs room for Count items starting at index, or SetValue throws
				// partway through the copy.
				array.SetValue(charInfo, index++);
			}
		}

		/// <summary>
		/// Add operation is not supported.
		/// </summary>
		/// <param name="item">CharInfo item</param>
		public void Add(CharInfo item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Clear the collection of CharInfo item. This operation is not supported.
		/// </summary>
		public void Clear()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Remove specific CharInfo item from the collection. This operation is not supported.
		/// </summary>
		/// <param name="item">CharInfo item</param>
		public bool Remove(CharInfo item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets CharInfo item by index. If method called first time for specific
		/// index, this method creates CharInfo object which can be modified.
		/// For modified CharInfo object he parameter UseDifferentFont will be set to true.
		/// </summary>
		/// <param name="index">Start index</param>
		/// <returns>CharInfo object</returns>
		public CharInfo this[int index]
		{
			get
			{
				// Valid indices run from 1 to Count inclusive. Index 0 is rejected.
				if( index <= 0 || index > Count )
					throw new IndexOutOfRangeException("CharInfo index is out of bounds.");
				
				// A CharInfo is built once per index. Later reads return the cached object, so
				// edits made through it are kept.
				if(!_dict.ContainsKey(index))
				{
					CharInfo charInfo = _textSegment.GetCharInfo(index);
					_dict[index] = charInfo;
				}
				return _dict[index];
			}
		}
	}
}
