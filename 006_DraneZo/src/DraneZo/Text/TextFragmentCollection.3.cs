/*
 * Keeps an ordered list of text fragments and calls a change handler after each add, append,
 * removal or clear. Handlers are attached through internal methods that update the delegate
 * without locks. The indexer and RemoveFragmentAt count from 1 and subtract one to reach the list.
 * Enumeration goes through a private wrapper that calls hkpy on Segments[1] of each non-empty
 * fragment before returning it. Removing by item passes FragmentRemovedEventArgs carrying that
 * fragment, while the other changes pass EventArgs.Empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text;

public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
{
	private EventHandler changed;

	private List<TextFragment> fragments = new List<TextFragment>();

	private readonly object syncRoot = new object();

	internal TextFragmentCollection()
	{
	}

	/// <summary>
	/// Builds the combined delegate and swaps it in only if the field still holds the value that
	/// was read. If another thread changed it meanwhile, CompareExchange returns the newer value
	/// and the loop retries with it, so neither registration is lost.
	/// </summary>
	internal void AddChangedHandler(EventHandler handler)
	{
		EventHandler eventHandler = this.changed;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref this.changed, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	/// <summary>
	/// Uses the same retry loop as AddChangedHandler; removing a handler that was never added
	/// leaves the delegate unchanged.
	/// </summary>
	internal void RemoveChangedHandler(EventHandler handler)
	{
		EventHandler eventHandler = this.changed;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref this.changed, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	public int Count => this.fragments.Count;

	/// <summary>
	/// The collection takes no locks itself, so callers that share it across threads can lock on
	/// this object.
	/// </summary>
	public object SyncRoot => this.syncRoot;

	public bool IsSynchronized => false;

	public bool IsReadOnly => false;

	public void Add(TextFragment fragment)
	{
		this.fragments.Add(fragment);
		this.changed?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Raises one notification for the whole batch rather than one per fragment.
	/// </summary>
	internal void AppendCollection(TextFragmentCollection collection)
	{
		this.fragments.AddRange(collection);
		if (this.changed != null)
		{
			this.changed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The index counts from 1 like the indexer, so index 1 removes the first fragment.
	/// </summary>
	internal void RemoveFragmentAt(int index)
	{
		this.fragments.RemoveAt(index - 1);
		if (this.changed != null)
		{
			this.changed(this, EventArgs.Empty);
		}
	}

	internal IEnumerable<TextFragment> GetFragmentList()
	{
		return this.fragments;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new FragmentEnumerator(this.fragments);
	}

	public IEnumerator<TextFragment> GetEnumerator()
	{
		return new FragmentEnumerator(this.fragments);
	}

	public void CopyTo(TextFragment[] array, int index)
	{
		foreach (TextFragment item in this)
		{
			array.SetValue(item, index++);
			if (item.Segments.Count > 0)
			{
				if (item.Segments[1].hkpy() != null)
				{
					item.Segments[1].hkpy();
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

	public bool Remove(TextFragment item)
	{
		bool result = this.fragments.Remove(item);
		// Notifies only when a fragment was actually removed.
		if (result && this.changed != null)
		{
			FragmentRemovedEventArgs e = new FragmentRemovedEventArgs(item);
			this.changed(this, e);
		}
		return result;
	}

	public TextFragment this[int index]
	{
		get
		{
			// Valid indexes run from 1 to Count. With three fragments, index 3 returns
			// fragments[2], while 0 or 4 throw.
			if (index <= 0 || index > this.fragments.Count)
			{
				throw new IndexOutOfRangeException("Index values start at 1");
			}
			return this.fragments[index - 1];
		}
	}

	/// <summary>
	/// Wraps the list's own enumerator, so changing the list during enumeration still makes
	/// MoveNext throw.
	/// </summary>
	private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IDisposable, IEnumerator
	{
		private IEnumerator<TextFragment> inner;

		private int position;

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
				TextFragment fragment = this.inner.Current;
				if (fragment.Segments.Count > 0)
				{
					fragment.Segments[1].hkpy();
				}
				return fragment;
			}
		}

		public TextFragment Current
		{
			get
			{
				TextFragment fragment = this.inner.Current;
				if (fragment.Segments.Count > 0)
				{
					fragment.Segments[1].hkpy();
				}
				return fragment;
			}
		}

		public void Dispose()
		{
		}
	}
}
