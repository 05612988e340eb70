/*
 * Groups parsed layout items with nested rows of child groups, edge coordinates, a weight and
 * enabled and marked flags, and measures and moves the items through LayoutUtils. The copy
 * constructor clones child groups recursively but shares item objects with the source.
 */
using System;
using System.Collections.Generic;

internal sealed class LayoutGroup
{
	public LayoutGroup()
	{
		items = new List<ParseResult>();
		groups = new List<List<LayoutGroup>>();
	}

	public LayoutGroup(LayoutGroup source)
	{
		ValidationHelpers.ThrowIfNull(source, StringDecoder2.GetString(1579504800));
		items = new List<ParseResult>();
		groups = new List<List<LayoutGroup>>();
		CopyGroups(source.groups);
		SetLeft(source.GetLeft());
		SetRight(source.GetRight());
		SetBottom(source.GetBottom());
		SetTop(source.GetTop());
		items.AddRange(source.GetItems());
		weight = source.weight;
	}

	internal List<List<LayoutGroup>> GetGroups()
	{
		return groups;
	}

	public float GetWidth()
	{
		// Width is the horizontal extent LayoutUtils computes over all items, including the no-op
		// ones that GetRemainingWidth removes.
		return LayoutUtils.GetHorizontalExtent(items);
	}

	/// <summary>
	/// Subtracts the spans of leading items that are, or target, a NoOpStyleHandler, and stops at
	/// the first other item. For example, width 100 with leading spans 10 and 5 gives 85.
	/// </summary>
	public float GetRemainingWidth()
	{
		float width = this.GetWidth();
		for (int i = 0; i < items.Count; i++)
		{
			if (!(items[i] is NoOpStyleHandler) && !(items[i].GetTarget() is NoOpStyleHandler))
			{
				break;
			}
			width -= LayoutUtils.GetHorizontalSpan(items[i]);
		}
		return width;
	}

	public bool IsEmpty()
	{
		return items.Count == 0;
	}

	public float GetWeight()
	{
		return weight;
	}

	public void SetWeight(float value)
	{
		weight = value;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public bool IsMarked()
	{
		return marked;
	}

	public void SetMarked(bool value)
	{
		marked = value;
	}

	internal float GetLeft()
	{
		return left;
	}

	internal void SetLeft(float value)
	{
		left = value;
	}

	internal float GetRight()
	{
		return right;
	}

	internal void SetRight(float value)
	{
		right = value;
	}

	internal float GetTop()
	{
		return top;
	}

	internal void SetTop(float value)
	{
		top = value;
	}

	internal float GetBottom()
	{
		return bottom;
	}

	internal void SetBottom(float value)
	{
		bottom = value;
	}

	public void AddItem(ParseResult item)
	{
		ValidationHelpers.ThrowIfNull(item, StringDecoder2.GetString(1580711787));
		items.Add(item);
	}

	public void AddItem(List<ParseResult> newItems)
	{
		ValidationHelpers.ThrowIfNull(newItems, StringDecoder2.GetString(1580718622));
		items.AddRange(newItems);
	}

	/// <summary>
	/// Only left and right are zeroed; top, bottom, weight and marked keep their values.
	/// </summary>
	public void Reset()
	{
		items.Clear();
		groups.Clear();
		enabled = false;
		SetLeft(0f);
		SetRight(0f);
	}

	public void RemoveItem(ParseResult item)
	{
		ValidationHelpers.ThrowIfNull(item, StringDecoder2.GetString(1580711787));
		items.Remove(item);
	}

	/// <summary>
	/// An empty group measures 0 without calling LayoutUtils.
	/// </summary>
	public float MeasureAt(LayoutUtils.BoundaryKind kind)
	{
		ValidationHelpers.ThrowIfNull(kind, StringDecoder2.GetString(1579487216));
		if (!this.IsEmpty())
		{
			return LayoutUtils.GetBoundary(items, kind);
		}
		return 0f;
	}

	public List<ParseResult> GetItems()
	{
		return items;
	}

	/// <summary>
	/// Collects ListHandler items among BaseOffset items and their children, skipping items that
	/// are not BaseOffset. It then moves every item right by offset, even when nothing matched.
	/// </summary>
	public List<ParseResult> ExtractMatching(float offset)
	{
		List<ParseResult> matches = new List<ParseResult>();
		foreach (ParseResult item in items)
		{
			if (!(item is BaseOffset))
			{
				continue;
			}
			if (item is ListHandler)
			{
				matches.Add(item);
			}
			foreach (ParseResult child in (BaseOffset)item)
			{
				if (child is ListHandler)
				{
					matches.Add(child);
				}
			}
		}
		LayoutUtils.MoveRight(items, offset);
		return matches;
	}

	/// <summary>
	/// Moves the item at index right by size; an index outside 0 to Count - 1 throws
	/// ArgumentException.
	/// </summary>
	public void SetItemSize(int index, float size)
	{
		if (index < 0 || index >= items.Count)
		{
			throw new ArgumentException(StringDecoder2.GetString(1579504450));
		}
		LayoutUtils.MoveRight(items[index], size);
	}

	public int GetItemCount()
	{
		return items.Count;
	}

	/// <summary>
	/// Uses the same test as GetRemainingWidth, but over the whole list.
	/// </summary>
	public int CountVisibleItems()
	{
		int count = 0;
		for (int i = 0; i < items.Count; i++)
		{
			if (!(items[i] is NoOpStyleHandler) && !(items[i].GetTarget() is NoOpStyleHandler))
			{
				count++;
			}
		}
		return count;
	}

	private void CopyGroups(List<List<LayoutGroup>> sourceGroups)
	{
		foreach (List<LayoutGroup> sourceGroup in sourceGroups)
		{
			List<LayoutGroup> copy = new List<LayoutGroup>();
			foreach (LayoutGroup group in sourceGroup)
			{
				copy.Add(new LayoutGroup(group));
			}
			this.groups.Add(copy);
		}
	}

	private readonly List<ParseResult> items;

	private List<List<LayoutGroup>> groups;

	private float weight;

	/// <summary>
	/// New groups start enabled, and Reset disables them.
	/// </summary>
	private bool enabled = true;

	private bool marked;

	private float left;

	private float right;

	private float top;

	private float bottom;
}
