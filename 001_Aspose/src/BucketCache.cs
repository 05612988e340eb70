/*
 * Groups indices by equal value into buckets kept in ascending order and trims whole buckets from
 * the low or high end once more than limit indices are held. Add sends each value by type to a
 * numeric or SubtotalKind insertion; each insertion calls Evict once, and ToHashtable reports the
 * indices that remain as keys.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class BucketCache
{
	private bool dropSmallest;

	private List<TagList> buckets;

	private int limit;

	private int count;

	internal BucketCache(bool dropSmallest, int limit)
	{
		this.dropSmallest = dropSmallest;
		buckets = new List<TagList>();
		this.limit = limit;
	}

	/// <summary>
	/// Null and the empty string count as 0.0, and ints widen to double. Any other value, such as a
	/// non-empty string, is dropped and does not count toward limit.
	/// </summary>
	internal void Add(object value, int index)
	{
		if (value == null)
		{
			Add(0.0, index);
		}
		else if (value is double)
		{
			double number = (double)value;
			Add(number, index);
		}
		else if (value is int)
		{
			double number2 = (int)value;
			Add(number2, index);
		}
		else if (value is SubtotalKind)
		{
			Add((SubtotalKind)value, index);
		}
		else if (value is string && ((string)value).Length == 0)
		{
			Add(0.0, index);
		}
	}

	/// <summary>
	/// Numeric buckets stay sorted and all sit before every SubtotalKind bucket, so reaching the
	/// first SubtotalKind bucket means the value goes just in front of it.
	/// </summary>
	private void Add(double value, int index)
	{
		bool added = false;
		for (int i = 0; i < buckets.Count; i++)
		{
			TagList bucket = buckets[i];
			if (bucket.Tag is SubtotalKind)
			{
				TagList newBucket = new TagList();
				newBucket.Tag = value;
				newBucket.Items.Add(index);
				buckets.Insert(i, newBucket);
				added = true;
				break;
			}
			double current = (double)bucket.Tag;
			if (current == value)
			{
				bucket.Items.Add(index);
				added = true;
				break;
			}
			if (value < current)
			{
				TagList newBucket2 = new TagList();
				newBucket2.Tag = value;
				newBucket2.Items.Add(index);
				buckets.Insert(i, newBucket2);
				added = true;
				break;
			}
		}
		if (!added)
		{
			TagList item = new TagList();
			item.Tag = value;
			item.Items.Add(index);
			buckets.Add(item);
		}
		Evict();
	}

	/// <summary>
	/// Drops at most one bucket per call, and only if the indices left still reach limit. With
	/// limit 3 and count now 4, an edge bucket of 1 index is removed (4-1=3), but one of 2 indices
	/// stays (4-2=2), so ties can leave count above limit.
	/// </summary>
	private void Evict()
	{
		count++;
		if (count <= limit)
		{
			return;
		}
		TagList edge = null;
		if (dropSmallest)
		{
			edge = buckets[0];
		}
		else
		{
			edge = buckets[buckets.Count - 1];
		}
		if (count - edge.Items.Count >= limit)
		{
			if (dropSmallest)
			{
				buckets.RemoveAt(0);
			}
			else
			{
				buckets.RemoveAt(buckets.Count - 1);
			}
			count -= edge.Items.Count;
		}
	}

	private void Add(SubtotalKind value, int index)
	{
		bool added = false;
		int code = AlignmentCode.GetCode(value);
		for (int i = 0; i < buckets.Count; i++)
		{
			TagList bucket = buckets[i];
			if (!(bucket.Tag is SubtotalKind))
			{
				continue;
			}
			int currentCode = AlignmentCode.GetCode((SubtotalKind)bucket.Tag);
			if (code == currentCode)
			{
				bucket.Items.Add(index);
				added = true;
				break;
			}
			if (code < currentCode)
			{
				TagList newBucket = new TagList();
				newBucket.Tag = value;
				newBucket.Items.Add(index);
				buckets.Insert(i, newBucket);
				added = true;
				break;
			}
		}
		if (!added)
		{
			TagList item = new TagList();
			item.Tag = value;
			item.Items.Add(index);
			buckets.Add(item);
		}
		Evict();
	}

	/// <summary>
	/// Hashtable.Add throws on a repeated key, so an index passed to Add twice makes this throw.
	/// </summary>
	internal Hashtable ToHashtable()
	{
		Hashtable hashtable = new Hashtable();
		for (int i = 0; i < buckets.Count; i++)
		{
			TagList bucket = buckets[i];
			for (int j = 0; j < bucket.Items.Count; j++)
			{
				hashtable.Add(bucket.Items[j], true);
			}
		}
		return hashtable;
	}
}
