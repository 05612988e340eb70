/*
 * Keeps an ordered list of TextFragment objects and raises a change event after each mutation.
 * Handlers are attached and detached through lock-free compare-exchange loops. The indexer and
 * RemoveAt take 1-based positions. Enumeration goes through a nested enumerator whose Current
 * calls hkya on a fragment's Segments[1] whenever that fragment has segments, and CopyTo does the
 * same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
	public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
	{
		/// <summary>
		/// Reads the current delegate, combines the new handler into it, and publishes the result
		/// only if the field still holds what was read. Otherwise it retries with the newer value,
		/// so concurrent subscriptions are not lost.
		/// </summary>
		internal void AddChangedHandler(EventHandler handler)
		{
			EventHandler eventHandler = this.changed;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
				eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		/// <summary>
		/// Uses the same retry loop as AddChangedHandler, but with Delegate.Remove.
		/// </summary>
		internal void RemoveChangedHandler(EventHandler handler)
		{
			EventHandler eventHandler = this.changed;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
				eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public int Count
		{
			get
			{
				return this.fragments.Count;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this.syncRoot;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public void Add(TextFragment fragment)
		{
			this.fragments.Add(fragment);
			// Copying the delegate to a local keeps a concurrent removal from nulling it between
			// the check and the call.
			EventHandler handler = this.changed;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void AddRange(TextFragmentCollection collection)
		{
			this.fragments.AddRange(collection);
			if (this.changed != null)
			{
				this.changed(this, EventArgs.Empty);
			}
		}

		internal void RemoveAt(int index)
		{
			// The index is 1-based, so 1 removes the first fragment; 0 becomes -1, which List
			// rejects.
			this.fragments.RemoveAt(index - 1);
			if (this.changed != null)
			{
				this.changed(this, EventArgs.Empty);
			}
		}

		internal IEnumerable<TextFragment> AsEnumerable()
		{
			return this.fragments;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new TextFragmentCollection.FragmentEnumerator(this.fragments);
		}

		public IEnumerator<TextFragment> GetEnumerator()
		{
			return new TextFragmentCollection.FragmentEnumerator(this.fragments);
		}

		public void CopyTo(TextFragment[] array, int index)
		{
			// Iterates through this collection's own enumerator, so each fragment also passes
			// through FragmentEnumerator.Current; items are written from the given index onward.
			foreach (TextFragment textFragment in this)
			{
				array.SetValue(textFragment, index++);
				if (textFragment.Segments.Count > 0)
				{
					textFragment.Segments[1].hkya();
				}
			}
		}

		public void Clear()
		{
			this.fragments.Clear();
			if (this.changed != null)
			{
				this.changed(this, EventArgs.Empty);
			}
		}

		public bool Contains(TextFragment item)
		{
			return this.fragments.Contains(item);
		}

		public bool Remove(TextFragment item)
		{
			bool flag = this.fragments.Remove(item);
			// Raises the event only when the item was found, passing the removed fragment in
			// FragmentEventArgs instead of EventArgs.Empty.
			if (flag && this.changed != null)
			{
				FragmentEventArgs value = new FragmentEventArgs(item);
				this.changed(this, (EventArgs)value);
			}
			return flag;
		}

		public TextFragment this[int index]
		{
			get
			{
				// Valid positions are 1 through Count; with 3 fragments, index 3 returns
				// fragments[2], while 0 or 4 throws.
				if (index <= 0 || index > this.fragments.Count)
				{
					throw new IndexOutOfRangeException(StringTable2.GetString2(-1500482184));
				}
				return this.fragments[index - 1];
			}
		}

		internal TextFragmentCollection()
		{
		}

		private EventHandler changed;

		private List<TextFragment> fragments = new List<TextFragment>();

		private readonly object syncRoot = new object();

		/// <summary>
		/// Wraps the list's own enumerator; position counts MoveNext calls and returns to 0 on
		/// Reset.
		/// </summary>
		private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IEnumerator, IDisposable
		{
			public FragmentEnumerator(List<TextFragment> list)
			{
				this.enumerator = list.GetEnumerator();
			}

			public bool MoveNext()
			{
				this.position++;
				return this.enumerator.MoveNext();
			}

			public void Reset()
			{
				this.enumerator.Reset();
				this.position = 0;
			}

			object IEnumerator.Current
			{
				get
				{
					TextFragment current = this.enumerator.Current;
					if (current.Segments.Count > 0)
					{
						current.Segments[1].hkya();
					}
					return current;
				}
			}

			public TextFragment Current
			{
				get
				{
					TextFragment current = this.enumerator.Current;
					if (current.Segments.Count > 0)
					{
						current.Segments[1].hkya();
					}
					return current;
				}
			}

			public void Dispose()
			{
			}

			private IEnumerator<TextFragment> enumerator;

			private int position;
		}
	}
}
