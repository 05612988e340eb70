/*
 * Holds TextFragment items in a private List and notifies subscribers through a changed delegate
 * after each mutation. Handlers are attached and detached by internal methods that swap the
 * delegate with compare-and-exchange. Add, AddRange, RemoveAt and Clear pass EventArgs.Empty,
 * while Remove passes FragmentRemovedEventArgs carrying the removed item. Reading by position uses
 * 1-based indexes, and enumeration goes through a private wrapper around the list's own
 * enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.Text
{
	public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
	{
		private EventHandler changed;

		internal TextFragmentCollection()
		{
		}

		/// <summary>
		/// Reads the current delegate, builds a combined one, and stores it only if the field still
		/// holds what was read; otherwise CompareExchange returns the newer value and the loop
		/// retries with it, so a concurrent add or remove is not overwritten.
		/// </summary>
		internal void AddChangedHandler(EventHandler handler)
		{
			EventHandler eventHandler = this.changed;
			for (;;)
			{
				EventHandler eventHandler2 = eventHandler;
				EventHandler eventHandler3 = (EventHandler)Delegate.Combine(eventHandler2, handler);
				eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changed, eventHandler3, eventHandler2);
				if (eventHandler == eventHandler2)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Same retry loop as AddChangedHandler but with Delegate.Remove; removing a handler that
		/// was never added leaves the delegate unchanged.
		/// </summary>
		internal void RemoveChangedHandler(EventHandler handler)
		{
			EventHandler eventHandler = this.changed;
			for (;;)
			{
				EventHandler eventHandler2 = eventHandler;
				EventHandler eventHandler3 = (EventHandler)Delegate.Remove(eventHandler2, handler);
				eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changed, eventHandler3, eventHandler2);
				if (eventHandler == eventHandler2)
				{
					break;
				}
			}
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

		/// <summary>
		/// No member takes a lock; SyncRoot only exposes a private object that callers can lock on
		/// themselves.
		/// </summary>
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
			this.changed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Appends the other collection's fragments in its enumeration order, then raises a single
		/// notification for the whole batch.
		/// </summary>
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
			this.fragments.RemoveAt(index - 1);
			if (this.changed != null)
			{
				this.changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Hands out the backing list itself, typed as IEnumerable, so callers see later changes to
		/// this collection.
		/// </summary>
		internal IEnumerable<TextFragment> GetFragmentList()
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
			foreach (TextFragment textFragment in this)
			{
				array.SetValue(textFragment, index++);
				if (textFragment.Segments.Count > 0)
				{
					if (textFragment.Segments[1].hiey() != null)
					{
						textFragment.Segments[1].hiey();
					}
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

		/// <summary>
		/// The notification fires only when the item was found and removed; an absent item returns
		/// false and raises nothing.
		/// </summary>
		public bool Remove(TextFragment item)
		{
			bool flag = this.fragments.Remove(item);
			if (flag && this.changed != null)
			{
				FragmentRemovedEventArgs e = new FragmentRemovedEventArgs(item);
				this.changed(this, e);
			}
			return flag;
		}

		/// <summary>
		/// Positions are 1-based: with three fragments, index 1 returns fragments[0] and index 3
		/// returns fragments[2], while 0, negatives or 4 throw IndexOutOfRangeException.
		/// </summary>
		public TextFragment this[int index]
		{
			get
			{
				if (index <= 0 || index > this.fragments.Count)
				{
					throw new IndexOutOfRangeException(StringTable.bbaj(1814270790));
				}
				return this.fragments[index - 1];
			}
		}

		private List<TextFragment> fragments = new List<TextFragment>();

		private readonly object syncRoot = new object();

		/// <summary>
		/// MoveNext delegates to the List enumerator, so changing the collection during a foreach
		/// fails the way List&lt;T&gt; enumeration does.
		/// </summary>
		private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IDisposable, IEnumerator
		{
			public FragmentEnumerator(List<TextFragment> list)
			{
				this.inner = list.GetEnumerator();
			}

			public bool MoveNext()
			{
				this.position++;
				return this.inner.MoveNext();
			}

			public void Reset()
			{
				this.inner.Reset();
				this.position = 0;
			}

			object IEnumerator.Current
			{
				get
				{
					TextFragment textFragment = this.inner.Current;
					if (textFragment.Segments.Count > 0)
					{
						textFragment.Segments[1].hiey();
					}
					return textFragment;
				}
			}

			public TextFragment Current
			{
				get
				{
					TextFragment textFragment = this.inner.Current;
					if (textFragment.Segments.Count > 0)
					{
						textFragment.Segments[1].hiey();
					}
					return textFragment;
				}
			}

			public void Dispose()
			{
			}

			private IEnumerator<TextFragment> inner;

			private int position;
		}
	}
}
