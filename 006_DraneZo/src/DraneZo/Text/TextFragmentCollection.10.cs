using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Class representing a collection of <see cref="T:DraneZo.Text.TextFragment" /> objects.
	/// 
	/// </summary>
	public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
	{
		private readonly object syncRoot = new object();
		private List<TextFragment> fragments = new List<TextFragment>();

		internal TextFragmentCollection()
		{
		}

		/// <summary>
		/// Gets the number of items contained within a <see cref="T:DraneZo.Text.TextFragmentCollection" />. The get
		///  accessor of the Count property returns the current value of an internal count variable.
		/// 
		/// </summary>
		public int Count
		{
			get
			{
				return fragments.Count;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="T:DraneZo.Text.TextFragmentCollection" />.
		/// 
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return syncRoot;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="T:DraneZo.Text.TextFragmentCollection" /> is
		///  synchronized. If this property returns true to indicate that access to the collection is
		///  synchronized (thread safe), use the SyncRoot property to synchronize access to the
		///  collection.
		/// 
		/// </summary>
		public bool IsSynchronized
		{
			// Nothing in this class locks SyncRoot. Callers sharing the collection across threads
			// must lock it themselves.
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a <see cref="T:DraneZo.Text.TextFragmentCollection" /> is read only.
		///  The get accessor of the IsReadOnly property returns true if the
		///  <see cref="T:DraneZo.Text.TextFragmentCollection" /> type does not support members to be modified.
		///  Because this member always returns false, the <see cref="T:DraneZo.Text.TextFragmentCollection" />
		///  type supports members to be modified.
		/// 
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Raised synchronously after each Add, AppendCollection, RemoveFragmentAt, Clear or
		/// Remove, so handlers already see the new contents.
		/// </summary>
		private event EventHandler changed;

		internal void AddChangeHandler(EventHandler handler)
		{
			changed += handler;
		}

		internal void RemoveChangeHandler(EventHandler handler)
		{
			changed -= handler;
		}

		/// <summary>
		/// Adds an object to the end of a <see cref="T:DraneZo.Text.TextFragmentCollection" />.
		///  The implementation of the Add method appends the value parameter to the underlying
		///  internal IList interface according to the Add method rules.
		/// 
		/// </summary>
		/// <param name="fragment">The <see cref="T:DraneZo.Text.TextFragment" /> to be added to the end of a
		///  <see cref="T:DraneZo.Text.TextFragmentCollection" />.</param>
		public void Add(TextFragment fragment)
		{
			fragments.Add(fragment);
			changed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// AddRange sees this collection as an ICollection, so it copies through CopyTo and the
		/// enumerator. Every appended fragment therefore passes through FragmentEnumerator.Current.
		/// Listeners are notified even when other is empty.
		/// </summary>
		internal void AppendCollection(TextFragmentCollection other)
		{
			fragments.AddRange(other);
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// number is one-based, as in the indexer: 1 removes the first fragment. A value outside
		/// 1..Count makes List.RemoveAt throw before any listener is notified.
		/// </summary>
		internal void RemoveFragmentAt(int number)
		{
			fragments.RemoveAt(number - 1);
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// This returns the list itself. Reading through it bypasses FragmentEnumerator, so hfin is
		/// not called on those fragments.
		/// </summary>
		internal IEnumerable<TextFragment> GetFragmentList()
		{
			return fragments;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			TextFragmentCollection textFragmentCollection = this;
			return new FragmentEnumerator(textFragmentCollection.fragments);
		}

		/// <summary>
		/// Returns an IEnumerator interface that can iterate through the <see cref="T:DraneZo.Text.TextFragmentCollection" />.
		/// 
		/// </summary>
		/// <returns>An object that implements the
		///  IEnumerator interface.</returns>
		public IEnumerator<TextFragment> GetEnumerator()
		{
			TextFragmentCollection textFragmentCollection = this;
			return new FragmentEnumerator(textFragmentCollection.fragments);
		}

		/// <summary>
		/// Copies the <see cref="T:DraneZo.Text.TextFragmentCollection" /> to a one-dimensional
		///  array, starting at the specified index of the target array.
		/// 
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="T:System.Array" /> that is the destination
		///  of the values copied from the <see cref="T:DraneZo.Text.TextFragmentCollection" /></param>
		/// <param name="index">The zero-based relative index in array at which copying begins.</param>
		public void CopyTo(TextFragment[] array, int index)
		{
			// Enumerating this goes through FragmentEnumerator, so each fragment is prepared
			// before it is stored. Copying past the end of array throws partway through, leaving
			// earlier slots filled.
			foreach (TextFragment item in this)
			{
				array.SetValue(item, index++);
				if (item.Segments.Count > 0)
				{
					if (item.Segments[1].hfin() != null)
					{
						item.Segments[1].hfin();
					}
				}
			}
		}

		/// <summary>
		/// Removes all entries from a <see cref="T:DraneZo.Text.TextFragmentCollection" />.
		///  The implementation of the Clear method removes all entries from the underlying IList
		///  interface according to the Clear method rules.
		/// 
		/// </summary>
		public void Clear()
		{
			fragments.Clear();
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Determines whether a <see cref="T:DraneZo.Text.TextFragmentCollection" /> contains
		///  a specific value. The implementation of the Contains method of the
		///  <see cref="T:DraneZo.Text.TextFragmentCollection" /> calls the Contains method of
		///  the underlying IList interface.
		/// 
		/// </summary>
		/// <param name="item">The <see cref="T:DraneZo.Text.TextFragment" /> to locate in a <see cref="T:DraneZo.Text.TextFragmentCollection" />.</param>
		/// <returns>true if the <see cref="T:DraneZo.Text.TextFragmentCollection" /> contains the
		///  specified value; otherwise, false.</returns>
		public bool Contains(TextFragment item)
		{
			return fragments.Contains(item);
		}

		/// <summary>
		/// Removes the specified fragment from the collection.
		/// </summary>
		/// <param name="item">Item to remove.</param>
		/// <returns>True if removed.</returns>
		public bool Remove(TextFragment item)
		{
			// Listeners are notified even when item was not found and nothing changed.
			bool result = fragments.Remove(item);
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
			return result;
		}

		/// <summary>
		/// Returns TextFragment by index.
		/// Index of 1st element is 1.
		/// 
		/// </summary>
		/// <param name="index">The one-based index of the TextFragment to get.</param>
		public TextFragment this[int index]
		{
			get
			{
				// The valid range is 1..Count. With three fragments, this[3] returns fragments[2],
				// and both this[0] and this[4] throw.
				if (index <= 0 || index > fragments.Count)
				{
					throw new IndexOutOfRangeException("Text fragment collection index can't be negative or equal to 0.");
				}
				return fragments[index - 1];
			}
		}

		/// <summary>
		/// This wraps the list's own enumerator, so adding or removing fragments during a foreach
		/// still throws InvalidOperationException.
		/// </summary>
		private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IDisposable, IEnumerator
		{
			private IEnumerator<TextFragment> inner;
			private int position;

			public FragmentEnumerator(List<TextFragment> list)
			{
				inner = list.GetEnumerator();
			}

			public bool MoveNext()
			{
				position++;
				return inner.MoveNext();
			}

			public void Reset()
			{
				inner.Reset();
				position = 0;
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			public TextFragment Current
			{
				get
				{
					// This runs on every read of Current, not once per element, so reading Current
					// twice calls hfin twice. Fragments with no segments are returned untouched.
					TextFragment fragment = inner.Current;
					if (fragment.Segments.Count > 0)
					{
						fragment.Segments[1].hfin();
					}
					return fragment;
				}
			}

			public void Dispose()
			{
			}
		}
	}
}
