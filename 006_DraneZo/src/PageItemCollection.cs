/*
 * A collection of PageLayout6 items for one Page, backed by two lists. The items list serves
 * Count, the indexer, enumeration and CopyTo, while addedItems serves Add, Remove, Contains, Clear
 * and FindByBounds. The indexer is 1-based. Both the indexer and the enumerator call
 * Document.CheckPageLimit with a 1-based position before returning an item. The enumerator also
 * ends early when an invoked check, given the document and the next position, returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DraneZo;

internal sealed class PageItemCollection : ICollection<PageLayout6>
{
	private readonly Page page;

	private readonly List<PageLayout6> items;

	private readonly object syncRoot = new object();

	private readonly List<PageLayout6> addedItems = new List<PageLayout6>();

	public int Count => items.Count;

	public bool IsReadOnly => false;

	public PageLayout6 this[int index] => GetItemAt(index);

	public PageItemCollection(Page page)
	{
		items = new List<PageLayout6>();
		this.page = page;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public IEnumerator<PageLayout6> GetEnumerator()
	{
		return new PageItemEnumerator(page.OwnerDocument, items);
	}

	public void CopyTo(PageLayout6[] array, int arrayIndex)
	{
		CopyItems(array, arrayIndex);
	}

	private void CopyItems(PageLayout6[] array, int arrayIndex)
	{
		PageLayout6 current = default(PageLayout6);
		// Copies through this collection's enumerator, so the checks in MoveNext and Current apply
		// to each copied item.
		foreach (PageLayout6 item in this)
		{
			current = item;
			array.SetValue(current, arrayIndex);
			arrayIndex++;
		}
		Document document = page.OwnerDocument;
		IList<PageLayout6> list = array;
		if (!(bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), "-YR71Ci+'*", null))
		{
			object[] arguments = new object[1];
			arguments[0] = document;
			if (!(bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), "?>+(hCi+''", arguments) && !Document.IsLicensed && !list.IsReadOnly)
			{
				while (list.Count > 4)
				{
					list.RemoveAt(list.Count - 1);
				}
			}
		}
	}

	public object GetSyncRoot()
	{
		return syncRoot;
	}

	public bool IsSynchronized()
	{
		return false;
	}

	public void Add(PageLayout6 item)
	{
		addedItems.Add(item);
	}

	/// <summary>
	/// The index is 1-based and valid from 1 to addedItems.Count, so RemoveAddedAt(1) removes the
	/// first added item.
	/// </summary>
	public void RemoveAddedAt(int index)
	{
		if (index < 1 || index > addedItems.Count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581165380), StringDecoder2.GetString(1581219720));
		}
		addedItems.RemoveAt(index - 1);
	}

	public void ClearAddedItems()
	{
		addedItems.Clear();
	}

	/// <summary>
	/// Returns null for empty bounds. Otherwise it returns the first added item whose bounds match
	/// exactly, or null if none match.
	/// </summary>
	internal PageLayout6 FindByBounds(RectangleF bounds)
	{
		if (bounds.IsEmpty)
		{
			return null;
		}
		PageLayout6 found = default(PageLayout6);
		foreach (PageLayout6 item in addedItems)
		{
			if (item.GetBounds() == bounds)
			{
				found = item;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Index 1 returns items[0]. An index of 0, a negative index, or one above Count throws
	/// IndexOutOfRangeException.
	/// </summary>
	private PageLayout6 GetItemAt(int index)
	{
		if (index <= 0 || index > Count)
		{
			throw new IndexOutOfRangeException(StringDecoder2.GetString(1581165401));
		}
		Document.CheckPageLimit(page.OwnerDocument, index);
		return items[index - 1];
	}

	public void Clear()
	{
		addedItems.Clear();
	}

	public bool Contains(PageLayout6 item)
	{
		return addedItems.Contains(item);
	}

	public bool Remove(PageLayout6 item)
	{
		return addedItems.Remove(item);
	}

	private sealed class PageItemEnumerator : IEnumerator<PageLayout6>
	{
		private readonly List<PageLayout6> items;

		private readonly int count;

		private Document document;

		private int position = -1;

		public PageItemEnumerator(Document document, List<PageLayout6> items)
		{
			this.document = document;
			this.items = items;
			count = this.items.Count;
		}

		public bool MoveNext()
		{
			// Compares the list size with the count captured at construction, so it detects adds
			// and removes but not in-place replacement.
			if (items.Count != count)
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580709297));
			}
			object[] arguments = new object[2];
			arguments[0] = document;
			// position + 2 is the 1-based number of the item that the increment below would move
			// to.
			arguments[1] = position + 2;
			if ((bool)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), ".qi[5Ci+&t", arguments))
			{
				return false;
			}
			position++;
			return position < items.Count;
		}

		public void Reset()
		{
			position = -1;
		}

		object IEnumerator.Current
		{
			get
			{
				// position + 1 converts the 0-based cursor into the 1-based number passed to
				// CheckPageLimit.
				Document.CheckPageLimit(document, position + 1);
				return items[position];
			}
		}

		public PageLayout6 Current
		{
			get
			{
				Document.CheckPageLimit(document, position + 1);
				return items[position];
			}
		}

		public void Dispose()
		{
		}
	}
}
