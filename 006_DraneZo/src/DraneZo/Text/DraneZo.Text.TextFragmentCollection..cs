using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a collection of text fragments 
	/// </summary>
	public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>
	{
		/// <summary>
		/// EventHandler notifies about collection changes
		/// </summary>
		private EventHandler itemsChanged;

		/// <summary>
		/// Internal collection of TextFragments
		/// </summary>
		private List<TextFragment> fragments = new List<TextFragment>();

		/// <summary>
		/// Synchronization root for thread safety
		/// </summary>
		private readonly object syncRoot = new object();

		/// <summary>
		/// Initializes a new instance of the TextFragmentCollection class
		/// </summary>
		internal TextFragmentCollection()
		{
		}

		/// <summary>
		/// Registers event handler for collection changes
		/// </summary>
		/// <param name="eventHandler">Event handler to register</param>
		internal void AddItemsChanged(EventHandler eventHandler)
		{
			// Lock-free subscribe: if another thread swaps the field between the read and the
			// exchange, CompareExchange returns the newer delegate and the loop retries with it,
			// so no concurrent registration is lost.
			EventHandler current = itemsChanged;
			EventHandler expected;
			do
			{
				expected = current;
				EventHandler value = (EventHandler)Delegate.Combine(expected, eventHandler);
				current = Interlocked.CompareExchange(ref itemsChanged, value, expected);
			}
			while (current != expected);
		}

		/// <summary>
		/// Unregisters event handler for collection changes
		/// </summary>
		/// <param name="eventHandler">Event handler to unregister</param>
		internal void RemoveItemsChanged(EventHandler eventHandler)
		{
			// Same retry loop as AddItemsChanged; Delegate.Remove drops the last matching
			// registration and leaves the chain unchanged when the handler is absent.
			EventHandler current = itemsChanged;
			EventHandler expected;
			do
			{
				expected = current;
				EventHandler value = (EventHandler)Delegate.Remove(expected, eventHandler);
				current = Interlocked.CompareExchange(ref itemsChanged, value, expected);
			}
			while (current != expected);
		}

		/// <summary>
		/// One-based index in collection starting with 1
		/// </summary>
		/// <returns>Value of index</returns>
		/// <remarks>If the value of incoming index is zero or negative or greater than
		/// the size of collection, raises IndexOutOfRangeException</remarks>
		public TextFragment this[int index]
		{
			get
			{
				// One-based: with 3 fragments, valid indexes are 1 to 3, and index 1 reads
				// fragments[0].
				if (index <= 0 || index > fragments.Count)
				{
					throw new IndexOutOfRangeException("Index was out of range. Must be non-negative and less than the size of the collection.");
				}

				return fragments[index - 1];
			}
		}

		/// <summary>
		/// Number of elements in collection
		/// </summary>
		/// <returns>Actual number of items in collection</returns>
		public int Count => fragments.Count;

		/// <summary>
		/// Value used to synchronize thread access
		/// </summary>
		/// <returns>Actual value</returns>
		public object SyncRoot => syncRoot;

		/// <summary>
		/// Value indicating whether access to collection is synchronized(safe for
		/// threads)
		/// </summary>
		/// <returns>True if yes, otherwise false</returns>
		public bool IsSynchronized => false;

		/// <summary>
		/// Value indicating whether collection is read-only
		/// </summary>
		/// <returns>True if items cannot be changed, otherwise false</returns>
		public bool IsReadOnly => false;

		/// <summary>
		/// Adds specified text fragment to collection
		/// </summary>
		/// <param name="fragment">Text fragment to add</param>
		public void Add(TextFragment fragment)
		{
			fragments.Add(fragment);
			EventHandler handler = itemsChanged;
			if(handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Appends text fragments of specified collection to collection
		/// </summary>
		/// <param name="fragment">Text fragments to add</param>
		internal void AppendCollection(TextFragmentCollection fragment)
		{
			// Because the argument is an ICollection, List.AddRange copies it through CopyTo, so
			// each appended fragment has its first segment prepared. Subscribers are notified once
			// per batch, even when nothing was appended.
			fragments.AddRange(fragment);
			if(itemsChanged != null)
			{
				itemsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Removes text fragment at specified one-based index
		/// </summary>
		/// <param name="index">Index of text fragment to remove</param>
		internal void RemoveFragmentAt(int index)
		{
			// One-based like the indexer; 0 or Count+1 becomes an invalid List index and
			// List.RemoveAt throws.
			fragments.RemoveAt(index - 1);
			if(itemsChanged != null)
			{
				itemsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns the collection's items
		/// </summary>
		/// <returns>Items of collection</returns>
		internal IEnumerable<TextFragment> GetFragments() => fragments;

		/// <summary>
		/// Returns IEnumerator which enumerates the collection's items
		/// </summary>
		/// <returns>Item's enumerator</returns>
		IEnumerator IEnumerable.GetEnumerator() => new FragmentEnumerator(fragments);

		/// <summary>
		/// Returns a enumerator which enumerates the collection's items
		/// </summary>
		/// <returns>Item's enumerator</returns>
		public IEnumerator<TextFragment> GetEnumerator() => new FragmentEnumerator(fragments);

		/// <summary>
		/// Copies elements of a collection to an array, starting at specified index
		/// </summary>
		/// <param name="array">Array where to copy values</param>
		/// <param name="index">Destination array index</param>
		/// <remarks>Only items should be copied</remarks>
		public void CopyTo(TextFragment[] array, int index)
		{
			// Enumerating "this" goes through FragmentEnumerator, so the first segment is also
			// prepared by Current.
			foreach(TextFragment textFragment in this)
			{
				try
				{
					// Throws if the array is too short for Count items starting at index.
					array.SetValue(textFragment, index);
					// The first segment sits at position 1, so a fragment with no segments is
					// skipped rather than indexed.
					if (textFragment.Segments.Count > 0)
					{
						if (textFragment.Segments[1].hjpi() != null)
						{
							textFragment.Segments[1].hjpi();
						}
					}
				}
				finally
				{
					index++;
				}
			}
		}

		/// <summary>
		/// Removes all items from collection
		/// </summary>
		/// <remarks>The size of collection has to be zero after call of Clear
		/// method</remarks>
		public void Clear()
		{
			fragments.Clear();
			// Subscribers are notified even when the collection was already empty.
			if (itemsChanged != null)
			{
				itemsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Determines whether collection contains a element with specified value
		/// </summary>
		/// <param name="item">The value to locate in the collection</param>
		/// <returns>True if item is found in the collection; otherwise false</returns>
		public bool Contains(TextFragment item) => fragments.Contains(item);

		/// <summary>
		/// Removes first occurrence of specified item from collection
		/// </summary>
		/// <param name="item">Item to be removed</param>
		/// <returns>True if item was deleted successfully, otherwise false</returns>
		/// <remarks>If there is not such value, the method return false</remarks>
		public bool Remove(TextFragment item)
		{
			// List.Remove matches by Equals and removes only the first occurrence.
			bool removed = fragments.Remove(item);
			if (removed && itemsChanged != null)
			{
				// Only this notification carries the removed fragment; every other change sends
				// EventArgs.Empty, and a failed removal sends nothing.
				itemsChanged(this, new FragmentRemovedEventArgs(item));
			}

			return removed;
		}

		/// <summary>
		/// Specifies object that knows how to enumerate elements in the
		/// TextFragmentCollection object
		/// </summary>
		private sealed class FragmentEnumerator : IEnumerator<TextFragment>
		{
			/// <summary>
			/// Enumerator
			/// </summary>
			private IEnumerator<TextFragment> enumerator;

			/// <summary>
			/// Index of current element
			/// </summary>
			private int index;

			/// <summary>
			/// Initializes a new instance of the FragmentEnumerator class
			/// </summary>
			/// <param name="array">Fragments to enumerate</param>
			public FragmentEnumerator(List<TextFragment> array)
			{
				enumerator = array.GetEnumerator();
			}

			/// <summary>
			/// Advances the enumerator to the next element of the enumerator's
			/// collection
			/// </summary>
			/// <returns>True if the enumerator was successfully advanced to the next
			/// element, otherwise false</returns>
			public bool MoveNext()
			{
				index++;
				// The List enumerator throws here if the collection was changed after enumeration
				// started.
				return enumerator.MoveNext();
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first
			/// element in the enumerator's collection
			/// </summary>
			public void Reset()
			{
				enumerator.Reset();
				index = 0;
			}

			/// <summary>
			/// Gets current fragment of enumerator's collection
			/// </summary>
			object IEnumerator.Current
			{
				get
				{
					TextFragment textFragment = enumerator.Current;
					if (textFragment.Segments.Count > 0)
					{
						// The call matters only for its effect on the segment; its result is
						// discarded.
						textFragment.Segments[1].hjpi();
					}

					return textFragment;
				}
			}

			/// <summary>
			/// Current fragment in enumerator's collection
			/// </summary>
			public TextFragment Current
			{
				get
				{
					TextFragment textFragment = enumerator.Current;
					if (textFragment.Segments.Count > 0)
					{
						textFragment.Segments[1].hjpi();
					}

					return textFragment;
				}
			}

			/// <summary>
			/// Implements a Dispose method to free resources which has been allocated
			/// by the enumerator
			/// </summary>
			public void Dispose()
			{
			}
		}
	}
}
