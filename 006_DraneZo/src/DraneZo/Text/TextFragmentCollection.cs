namespace DraneZo.Text
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Threading;
	using DraneZo;

	/// <summary>
	/// Represents a collection of <see cref="T:DraneZo.Text.TextFragment" /> objects.
	/// </summary>
	public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
	{
		/// <summary>
		/// Enumerator that refreshes a fragment's segment at index 1 each time the current item is
		/// read.
		/// </summary>
		private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IEnumerator, IDisposable
		{
			private IEnumerator<TextFragment> enumerator;

			private int position;

			public TextFragment Current
			{
				get
				{
					// A fragment with no segments is returned without a refresh.
					TextFragment textFragment = enumerator.Current;
					if (textFragment.Segments.Count > 0)
					{
						textFragment.Segments[1].Refresh();
					}
					return textFragment;
				}
			}

			object IEnumerator.Current
			{
				get
				{
					TextFragment textFragment = enumerator.Current;
					if (textFragment.Segments.Count > 0)
					{
						textFragment.Segments[1].Refresh();
					}
					return textFragment;
				}
			}

			public FragmentEnumerator(List<TextFragment> fragments)
			{
				enumerator = fragments.GetEnumerator();
			}

			public bool MoveNext()
			{
				position++;
				return enumerator.MoveNext();
			}

			public void Reset()
			{
				enumerator.Reset();
				position = 0;
			}

			public void Dispose()
			{
			}
		}

		private EventHandler changed;

		private List<TextFragment> fragments = new List<TextFragment>();

		private readonly object syncRoot = new object();

		/// <summary>
		/// Gets the number of <see cref="T:DraneZo.Text.TextFragment" /> objects in the collection.
		/// </summary>
		public int Count => fragments.Count;

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot => syncRoot;

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized.
		/// </summary>
		public bool IsSynchronized => false;

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.ICollection`1" /> is read-only.
		/// </summary>
		public bool IsReadOnly => false;

		internal TextFragmentCollection()
		{
		}

		internal void AddChangedHandler(EventHandler handler)
		{
			EventHandler eventHandler = changed;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				// Lock-free subscribe: if another thread replaced the handler list between the
				// read and the swap, the loop retries with the newer list, so no concurrent
				// subscription is lost.
				eventHandler = Interlocked.CompareExchange(ref changed, (EventHandler)Delegate.Combine(eventHandler2, handler), eventHandler2);
			}
			while ((object)eventHandler != eventHandler2);
		}

		internal void RemoveChangedHandler(EventHandler handler)
		{
			EventHandler eventHandler = changed;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				// Same retry loop as for adding, so a concurrent subscribe or unsubscribe is never
				// overwritten.
				eventHandler = Interlocked.CompareExchange(ref changed, (EventHandler)Delegate.Remove(eventHandler2, handler), eventHandler2);
			}
			while ((object)eventHandler != eventHandler2);
		}

		/// <summary>
		/// Adds a <see cref="T:DraneZo.Text.TextFragment" /> object to the collection.
		/// </summary>
		/// <param name="fragment">Specifies the <see cref="T:DraneZo.Text.TextFragment" /> to be added.</param>
		public void Add(TextFragment fragment)
		{
			// Listeners run after the item is in the list, so they see the new Count.
			fragments.Add(fragment);
			changed?.Invoke(this, EventArgs.Empty);
		}

		internal void AddRange(TextFragmentCollection collection)
		{
			// The whole batch raises a single notification.
			fragments.AddRange(collection);
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		internal void RemoveAt(int index)
		{
			// The index is 1-based like the indexer, so 1 removes the first item.
			fragments.RemoveAt(index - 1);
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		internal IEnumerable<TextFragment> GetFragments()
		{
			// Returns the live list, and reading through it does not refresh segments.
			return fragments;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new FragmentEnumerator(fragments);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> object that can be used to iterate through the collection.</returns>
		public IEnumerator<TextFragment> GetEnumerator()
		{
			return new FragmentEnumerator(fragments);
		}

		/// <summary>
		/// Copies the entire <see cref="T:DraneZo.Text.TextFragmentCollection" /> out to an <see cref="T:System.Array">Array</see>, starting at a particular index.
		/// </summary>
		/// <param name="array">Specifies to which array target to copy.</param>
		/// <param name="index">Specifies the index in target (array) to which copy the item (traget item).</param>
		public void CopyTo(TextFragment[] array, int index)
		{
			// Reading through this collection's own enumerator refreshes each item. The array
			// needs room for Count items starting at index, otherwise SetValue throws after the
			// earlier items are already written.
			foreach (TextFragment item in this)
			{
				array.SetValue(item, index++);
				if (item.Segments.Count > 0)
				{
					_ = item.Segments[1].Refresh();
				}
			}
		}

		/// <summary>
		/// Removes all items of the TextFragmentCollection.
		/// </summary>
		public void Clear()
		{
			// Notifies even when the collection was already empty.
			fragments.Clear();
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Determines whether an <see cref="T:DraneZo.Text.TextFragment" /> is in the collection.
		/// </summary>
		/// <param name="item">The <see cref="T:DraneZo.Text.TextFragment" /> to locate in the <see cref="T:DraneZo.Text.TextFragmentCollection" />. The element to locate can be null.</param>
		/// <returns>
		/// Returns <see langword="true">true</see> if the item is found in the collection; otherwise <see langword="false">false</see>.
		/// </returns>
		public bool Contains(TextFragment item)
		{
			return fragments.Contains(item);
		}

		/// <summary>
		/// Removes a <see cref="T:DraneZo.Text.TextFragment" /> object from the collection.
		/// </summary>
		/// <param name="item">The <see cref="T:DraneZo.Text.TextFragment" /> to be removed.</param>
		/// <returns>
		/// Returns <see langword="true">true</see>, if the item found and successfully remove. Otherwise returns <see langword="false">false</see>. 
		/// This method also returns <see langword="false">false</see> if item is not found in the collection.
		/// </returns>
		public bool Remove(TextFragment item)
		{
			bool num = fragments.Remove(item);
			if (num && changed != null)
			{
				// Only a removal that actually happened notifies, and it passes the removed
				// fragment, while other changes send EventArgs.Empty.
				TextFragmentEventArgs e = new TextFragmentEventArgs(item);
				changed(this, e);
			}
			return num;
		}

		/// <summary>
		/// Gets the <see cref="T:DraneZo.Text.TextFragment" /> object at the specified index.
		/// </summary>
		/// <param name="index">An integer which represents the 1-based index. At this version, indexing is not 0-based.</param>
		public TextFragment this[int index]
		{
			get
			{
				// Valid indexes run from 1 to Count. Zero, negatives and anything above Count
				// throw, so every index throws on an empty collection.
				if (index <= 0 || index > fragments.Count)
				{
					throw new IndexOutOfRangeException("index is outside the bounds of the array.");
				}
				return fragments[index - 1];
			}
		}
	}
}
