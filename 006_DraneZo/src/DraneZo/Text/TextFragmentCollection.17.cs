/*
 * Keeps an ordered list of TextFragment items and raises a changed notification after each
 * mutation through Add, AddRange, RemoveAt, Clear and Remove. Subscribers are attached and
 * detached through internal methods that swap the delegate field atomically. Positional access
 * through the indexer and RemoveAt is one-based. Enumeration goes through a private wrapper that,
 * for each fragment with segments, calls hdjp on Segments[1] before handing the fragment out.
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

	public int Count => fragments.Count;

	public object SyncRoot => syncRoot;

	public bool IsSynchronized => false;

	public bool IsReadOnly => false;

	internal TextFragmentCollection()
	{
	}

	/// <summary>
	/// Lock-free subscribe: if another thread replaced the delegate between the read and the
	/// CompareExchange, the loop retries with the newer value, so no handler is lost.
	/// </summary>
	internal void AddChangedHandler(EventHandler handler)
	{
		EventHandler current = changed;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref changed, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Same retry loop as AddChangedHandler, using Delegate.Remove instead of Combine.
	/// </summary>
	internal void RemoveChangedHandler(EventHandler handler)
	{
		EventHandler current = changed;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref changed, remaining, previous);
		}
		while (current != previous);
	}

	public void Add(TextFragment fragment)
	{
		fragments.Add(fragment);
		// Copying to a local keeps a concurrent unsubscribe from nulling the field between the
		// check and the call.
		EventHandler handler = this.changed;
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}

	internal void AddRange(TextFragmentCollection collection)
	{
		// The source is read through its own enumerator, and only one notification is raised for
		// the whole batch.
		fragments.AddRange(collection);
		if (this.changed != null)
		{
			this.changed(this, EventArgs.Empty);
		}
	}

	internal void RemoveAt(int index)
	{
		// One-based: RemoveAt(1) removes the first stored fragment.
		fragments.RemoveAt(index - 1);
		if (this.changed != null)
		{
			this.changed(this, EventArgs.Empty);
		}
	}

	internal IEnumerable<TextFragment> AsEnumerable()
	{
		// Returns the backing list itself rather than a snapshot.
		return fragments;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new FragmentEnumerator(fragments);
	}

	public IEnumerator<TextFragment> GetEnumerator()
	{
		return new FragmentEnumerator(fragments);
	}

	/// <summary>
	/// Copies in enumeration order, starting at index; the array must have room for Count items
	/// from that position.
	/// </summary>
	public void CopyTo(TextFragment[] array, int index)
	{
		TextFragment textFragment = null;
		foreach (TextFragment item in this)
		{
			textFragment = item;
			array.SetValue(textFragment, index);
			index++;
			if (textFragment.Segments.Count > 0 && textFragment.Segments[1].hdjp() != null)
			{
				_ = textFragment.Segments[1].hdjp();
			}
		}
	}

	public void Clear()
	{
		fragments.Clear();
		if (this.changed != null)
		{
			this.changed(this, EventArgs.Empty);
		}
	}

	public bool Contains(TextFragment item)
	{
		return fragments.Contains(item);
	}

	public bool Remove(TextFragment item)
	{
		// The notification fires even when the item was not found and false is returned.
		bool result = fragments.Remove(item);
		if (this.changed != null)
		{
			this.changed(this, EventArgs.Empty);
		}
		return result;
	}

	public TextFragment this[int index]
	{
		get
		{
			// Valid range is 1..Count; with three items, index 3 returns fragments[2], while 0 or
			// 4 throws.
			if (index <= 0 || index > fragments.Count)
			{
				throw new IndexOutOfRangeException(StringTable.gike(-259134408));
			}
			return fragments[index - 1];
		}
	}

	private sealed class FragmentEnumerator : IEnumerator<TextFragment>, IDisposable, IEnumerator
	{
		private IEnumerator<TextFragment> inner;

		/// <summary>
		/// Incremented on every MoveNext and zeroed by Reset.
		/// </summary>
		private int position;

		object System.Collections.IEnumerator.Current
		{
			get
			{
				TextFragment current = inner.Current;
				// The result of hdjp is discarded; only the call itself happens before the
				// fragment is returned.
				if (current.Segments.Count > 0)
				{
					_ = current.Segments[1].hdjp();
				}
				return current;
			}
		}

		public TextFragment Current
		{
			get
			{
				TextFragment current = inner.Current;
				if (current.Segments.Count > 0)
				{
					_ = current.Segments[1].hdjp();
				}
				return current;
			}
		}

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

		public void Dispose()
		{
		}
	}
}
