using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents the collection of CharInfo objects.
	/// </summary>
	public sealed class CharInfoCollection : ICollection<DraneZo.Text.CharInfo>
	{
		/// <summary>
		/// Count is read from this segment's text on every call.
		/// </summary>
		private TextSegment segment;

		/// <summary>
		/// Creates CharInfoCollection instance.
		/// </summary>
		internal CharInfoCollection(TextSegment segment)
		{
			this.segment = segment; 
		}
		/// <summary>
		/// Nothing in this class locks it; callers sharing the collection across threads must lock
		/// SyncRoot themselves.
		/// </summary>
		private readonly object syncRoot = new object();

		/// <summary>
		/// Returns count of CharInfo objects within the collection.
		/// </summary>
		public int Count
		{
			// One CharInfo per character: text "abc" gives Count 3 and valid indexes 1 to 3.
			get {  return this.segment.Text.Length;  }
		}
		/// <summary>
		/// Gets object that can be used to synchronize access to the CharInfoCollection
		/// </summary>
		public object SyncRoot
		{
			get { return this.syncRoot;}
		}
		/// <summary>
		/// Gets a value indicating whether access to the CharInfoCollection is synchronized. 
		/// Always returns an false.
		/// </summary>
		public bool IsSynchronized
		{
			get { return false;	}
		}
		/// <summary>
		/// Gets a value indicating whether the ICollection is read-only.
		/// Always returns a true.
		/// </summary>
		public bool IsReadOnly
		{
			get { return true;	}
		}

		#region Enumerator

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public IEnumerator<DraneZo.Text.CharInfo> GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		private sealed class CharInfoEnumerator : IEnumerator<DraneZo.Text.CharInfo>
		{
			private int position = 0;
			private CharInfoCollection collection;

			public CharInfoEnumerator(CharInfoCollection charInfoCollection)
			{
				this.collection = charInfoCollection;
			}

			/// <summary>
			/// Position starts at 0 and holds the 1-based index after each successful call; once it
			/// equals Count, MoveNext returns false and leaves it there.
			/// </summary>
			public bool MoveNext()
			{
				if (position >= this.collection.Count)
					return false;
				this.position++;
				return true;
			}

			public void Reset()
			{
				this.position = 0;
			}

			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			public DraneZo.Text.CharInfo Current
			{
				get
				{
					// Position 0 means MoveNext has not been called yet, or Reset was called, so
					// there is no current item.
					if (this.position <= 0)
						throw new System.InvalidOperationException();
					return this.collection[this.position];
				}
			}

			public void Dispose()
			{
			}
		}
		#endregion

		/// <summary>
		/// Copies the CharInfo collection to an array starting from the specified index
		/// </summary>
		/// <param name="array">The destination array</param>
		/// <param name="index">The index at which copying begins</param>
		public void CopyTo(CharInfo[] array, int index)
		{
			CharInfo charinfo = null;
			foreach (CharInfo charInfo in this)
			{
				charinfo = charInfo;
				// The array must have room for Count items from index on; SetValue throws once the
				// end is passed, and the items already written stay in the array.
				array.SetValue(charinfo, index++);
			}
		}

		/// <summary>
		/// CharInfoCollection is read-only collection.
		/// Throws an exception if you try to add something to this collection.
		/// </summary>
		public void Add( DraneZo.Text.CharInfo item)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// CharInfoCollection is read-only collection.
		/// Throws an exception if you try to clear this collection.
		/// </summary>
		public void Clear()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Determines whether a CharInfo is in the collection.
		/// </summary>
		public bool Contains( DraneZo.Text.CharInfo item)
		{
			CharInfo charinfo = null;
			foreach (CharInfo charInfo in this)
			{
				charinfo = charInfo;
				if (item != charinfo)
					continue;
				else
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// CharInfoCollection is read-only collection.
		/// Throws an exception if you try to remove something from this collection.
		/// </summary>
		public bool Remove(CharInfo item)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Gets a CharInfo in the collection by index.
		/// </summary>
		public DraneZo.Text.CharInfo this[int index]
		{
			get 
			{
				// Indexes are 1-based, matching the enumerator; 0 and anything above Count throw.
				if (index < 1 || index > this.Count)
					throw new System.IndexOutOfRangeException("index out of range");
				// Each CharInfo is built once per index, and the same instance is returned on
				// later reads.
				if (!cache.ContainsKey(index))
				{
					DraneZo.Text.CharInfo charInfo = this.segment.GetCharInfo(index);
					cache[index] = charInfo;
				}
				return cache[index];
			}
		}

		private CharInfoMap<int, DraneZo.Text.CharInfo> cache = new CharInfoMap<int, DraneZo.Text.CharInfo>();
	}
}
