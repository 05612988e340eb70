using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
namespace DraneZo.Text
{
	/// <summary>
	/// Represents a collection of text fragments (lines).
	/// </summary>
	public sealed class TextFragmentCollection : ICollection<TextFragment>
	{
		#region Fields
		/// <summary>
		/// Stored zero-based, but public positions count from one, so position n lives at _lines[n
		/// - 1].
		/// </summary>
		private readonly List<TextFragment> _lines = new();
		private readonly object _syncRoot = new();
		#endregion
		#region Events
		private EventHandler? _containerChanged;
		internal void AddChangedListener(EventHandler handler)
		{
			EventHandler? containerChanged;
			EventHandler? newHandler;
			// Lock-free update: combine against the value read, then swap only if the field still
			// holds it. If another thread changed it in between, retry with the newer value so no
			// listener is lost.
			EventHandler? oldHandler = _containerChanged;
			do
			{
				containerChanged = oldHandler;
				newHandler = (EventHandler)Delegate.Combine(containerChanged, handler)!;
				oldHandler = Interlocked.CompareExchange(ref _containerChanged, newHandler, containerChanged);
			}
			while (oldHandler != containerChanged);
		}
		internal void RemoveChangedListener(EventHandler handler)
		{
			EventHandler? containerChanged;
			EventHandler? newHandler;
			EventHandler? oldHandler = _containerChanged;
			do
			{
				containerChanged = oldHandler;
				// Removing the last handler yields null, which leaves the collection with no
				// listeners.
				newHandler = (EventHandler?)Delegate.Remove(containerChanged, handler);
				oldHandler = Interlocked.CompareExchange(ref _containerChanged, newHandler, containerChanged);
			}
			while (oldHandler != containerChanged);
		}
		#endregion
		#region Constructors
		internal TextFragmentCollection()
		{ }
		#endregion
		#region Public properties
		/// <summary>
		/// Gets the count of fragments.
		/// </summary>
		public int Count => _lines.Count;
		/// <summary>
		/// Gets the collection's sync object.
		/// </summary>
		public object SyncRoot => _syncRoot;
		/// <summary>
		/// Gets a value indicating whether the collection is synchronized.
		/// </summary>
		public bool IsSynchronized => false;
		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly => false;
		/// <summary>
		/// Adds a fragment to the collection.
		/// </summary>
		/// <param name="fragment">Fragment to add.</param>
		public void Add(TextFragment fragment)
		{
			_lines.Add(fragment);
			_containerChanged?.Invoke(this, EventArgs.Empty);
		}
		internal void AddCollection(TextFragmentCollection a)
		{
			// Because this collection is an ICollection, the list can take its Count and CopyTo.
			// Listeners get one notice for the whole batch.
			_lines.AddRange(a);
			if (_containerChanged != null)
			{
				_containerChanged(this, EventArgs.Empty);
			}
		}
		internal void RemoveFragmentAt(int index)
		{
			// Position is one-based. For example, 1 removes the first fragment.
			_lines.RemoveAt(index - 1);
			if (_containerChanged != null)
			{
				_containerChanged(this, EventArgs.Empty);
			}

		}
		internal IEnumerable<TextFragment> GetFragmentList()
		{
			// Returns the live list, not a copy, so later changes show through.
			return _lines;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new FragmentEnumerator(_lines);
		}
		/// <returns>An enumerator that iterates through the collection <see cref="TextFragment"/> type. </returns>
		public IEnumerator<TextFragment> GetEnumerator()
		{
			return new FragmentEnumerator(_lines);
		}
		/// <summary>
		/// Copy the collection into specified array.
		/// </summary>
		/// <param name="array">Array to copy to.</param>
		/// <param name="index">Array's index to start copying at.</param>
		public void CopyTo(TextFragment[] array, int index)
		{
			foreach (var item in this)
			{
				// Fills the array from index upward in collection order.
				array.SetValue(item, index++);
				if (item.Segments.Count <= 0) continue;
				if (item.Segments[1].GetRotationAngle() is not null)
				{
					item.Segments[1].GetRotationAngle();
				}
			}
		}
		/// <summary>
		/// Clears the collection.
		/// </summary>
		public void Clear()
		{
			this._lines.Clear();
			// Listeners are notified even when the collection was already empty.
			if (this._containerChanged != null)
			{
				_containerChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Returns true if the item is in the collection.
		/// </summary>
		/// <param name="item">Item to check.</param>
		/// <returns>True if the objectis in the collection.</returns>
		public bool Contains(TextFragment item)
		{
			return _lines.Contains(item);
		}
		/// <summary>
		/// Removes the item from the collection.
		/// </summary>
		/// <param name="item">Item to remove.</param>
		public bool Remove(TextFragment item)
		{
			var retVal = _lines.Remove(item);
			// Only a real removal notifies, and it carries the removed fragment. Other changes
			// send EventArgs.Empty.
			if (retVal && _containerChanged != null)
			{
				var e = new FragmentRemovedEventArgs(item);
				_containerChanged(this, e);
			}

			return retVal;
		}
		/// <summary>
		/// Gets the fragment at the specified index.
		/// </summary>
		/// <param name="index">Index of the fragment, starting at 1.</param>
		public TextFragment this[int index]
		{
			get
			{
				// Valid range is 1 to Count. With three fragments, 3 returns the last one, and 0
				// or 4 throws.
				if (index <= 0 || index > _lines.Count)
					throw new IndexOutOfRangeException("Index must be greater than zero and less than the number of the current elements.");
				return _lines[index - 1];
			}
		}
		#endregion
		private sealed class FragmentEnumerator : IEnumerator<TextFragment>
		{

			public FragmentEnumerator(List<TextFragment> lines)
			{
				_innerEnumerator = lines.GetEnumerator();
			}

			public bool MoveNext()
			{
				_counter++;
				return _innerEnumerator.MoveNext();
			}

			public void Reset()
			{
				_innerEnumerator.Reset();
				_counter = 0;
			}

			object? IEnumerator.Current
			{
				get
				{
					var line = _innerEnumerator.Current;
					if (line.Segments.Count > 0)
					{
						line.Segments[1].GetRotationAngle();
					}

					return line;
				}
			}

			public TextFragment Current
			{
				get
				{
					var line = _innerEnumerator.Current;
					if (line.Segments.Count > 0)
					{
						line.Segments[1].GetRotationAngle();
					}

					return line;
				}
			}

			public void Dispose()
			{
			}

			private readonly IEnumerator<TextFragment> _innerEnumerator;
			private int _counter;
		}
	}
}
