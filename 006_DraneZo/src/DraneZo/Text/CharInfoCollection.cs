using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a collection of characters.
	/// </summary>
	public sealed class CharInfoCollection : ICollection<CharInfo>
	{
		private readonly TextSegment parentSegment;
		/// <summary>
		/// Cache keyed by one-based index. Each CharInfo is computed by the parent segment on first
		/// access and then reused, so repeated reads of one index return the same instance. Nothing
		/// here locks; callers sharing the collection across threads must lock SyncRoot themselves.
		/// </summary>
		private Dictionary<int, CharInfo> lazyInitializedCharInfos = new Dictionary<int, CharInfo>();

		private readonly object syncRoot = new Object();

		internal CharInfoCollection(TextSegment parentSegment)
		{
			this.parentSegment = parentSegment;
		}

		/// <summary>
		/// Returns the number of characters.
		/// </summary>
		public int Count
		{
			get
			{
				// Not stored: Count follows the parent segment's current text length on every
				// call.
				return parentSegment.Text.Length;
			}
		}

		/// <summary>
		/// Object that can be locked to synchronize access to this instance from different parallel threads.
		/// </summary>
		public object SyncRoot
		{
			get { return syncRoot; }
		}

		/// <summary>
		/// Returns whether this collection is thread-safe.
		/// </summary>
		public bool IsSynchronized
		{
			// Return false because this collection doesn't lock automatically internally.
			get { return false; }
		}

		/// <summary>
		/// Returns whether this collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			// Return true because we don't have methods for modification of this collection.
			get { return true; }
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public IEnumerator<CharInfo> GetEnumerator()
		{
			return new CharInfoEnumerator(this);
		}

		/// <summary>
		/// Copies the collection content to the specified array.
		/// </summary>
		public void CopyTo(CharInfo[] array, int index)
		{
			// Writes Count items starting at array[index]. If the array is too short, SetValue
			// throws partway through and the slots already written stay written.
			foreach (CharInfo item in this)
			{
				array.SetValue(item, index);
				index++;
			}
		}

		/// <summary>
		/// Adds new character to the collection.
		/// </summary>
		/// <param name="item"><see cref="T:DraneZo.Text.CharInfo"></see> object containing information about the character.</param>
		public void Add(CharInfo item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes all characters.
		/// </summary>
		public void Clear()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns whether the specified character is in the collection.
		/// </summary>
		/// <param name="item"><see cref="T:DraneZo.Text.CharInfo"></see> object containing information about the character to perform search for.</param>
		/// <returns><b>true</b> if character is present in the collection; otherwise, <b>false</b>.</returns>
		public bool Contains(CharInfo item)
		{
			foreach (CharInfo charInfo in this)
			{
				// Reference comparison, since CharInfo defines no equality of its own; only an
				// instance obtained from this collection can match.
				if (item == charInfo)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes the specified character from the collection.
		/// </summary>
		/// <param name="item"><see cref="T:DraneZo.Text.CharInfo"></see> object containing information about the character which must be removed.</param>
		/// <returns><b>true</b> if the character has been removed; otherwise, <b>false</b>.</returns>
		public bool Remove(CharInfo item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns the character at the specified one-based index.
		/// </summary>
		/// <param name="index">One-based index of the character.</param>
		/// <returns><see cref="T:DraneZo.Text.CharInfo"></see> object containing information about the character.</returns>
		public CharInfo this[int index]
		{
			get
			{
				// Index is one-based: valid values are 1 to Count. Zero and negatives throw, and
				// an empty segment rejects every index.
				if (index <= 0 || index > Count)
				{
					throw new IndexOutOfRangeException(StringTable5.Lookup(-844437643));
				}

				if (!lazyInitializedCharInfos.ContainsKey(index))
				{
					CharInfo charInfo = parentSegment.GetCharInfo(index);
					lazyInitializedCharInfos[index] = charInfo;
				}

				return lazyInitializedCharInfos[index];
			}
		}

		/// <summary>
		/// Walks indexes 1 to Count, reading each item through the collection indexer, so the lazy
		/// cache fills as enumeration proceeds.
		/// </summary>
		private sealed class CharInfoEnumerator : IEnumerator<CharInfo>
		{
			private int index;
			private readonly CharInfoCollection collection;
			
			public CharInfoEnumerator(CharInfoCollection collection)
			{
				this.collection = collection;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
			public bool MoveNext()
			{
				// index starts at 0, before the first element, and after a successful call holds
				// the one-based position of Current. Example: with 3 characters MoveNext succeeds
				// three times (index 1, 2, 3) and then returns false.
				if (index >= collection.Count)
					return false;

				index += 1;
				return true;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				index = 0;
			}
			
			object IEnumerator.Current
			{
				get { return Current; }
			}
			
			public CharInfo Current
			{
				get
				{
					// Before the first MoveNext or after Reset, index is 0 and there is no current
					// element.
					if (index > 0)
					{
						return collection[index];
					}
					throw new InvalidOperationException();
				}
			}

			public void Dispose()
			{
				/* This method doesn't dispose anything so doesn't do anything */
			}
		}
	}
}
