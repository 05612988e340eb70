/*
 * Keeps int-keyed samples with double values, plus indexes of the smallest key, the largest key,
 * the smallest value and a movable current position. Push appends a sample and updates those
 * indexes. Advance moves the list into pending and starts an empty one, optionally remembering the
 * min-value key as an anchor. MergePending then folds pending samples in: smaller keys go first,
 * larger keys go last, and equal keys are overwritten. Every getter indexes the list directly, so
 * calls on an empty list throw.
 */
using System;
using System.Collections.Generic;

internal sealed class SlidingWindow
{
	private sealed class Sample
	{
		private int key;
		private double value;

		private List<AnnotationEntry> items;

		internal Sample(int key, double value)
		{
			this.key = key;
			this.value = value;
			items = new List<AnnotationEntry>(key);
		}

		internal int GetKey()
		{
			return key;
		}

		internal double GetValue()
		{
			return value;
		}

		internal void AddItem(AnnotationEntry item)
		{
			items.Insert(0, item);
		}

		internal AnnotationEntry GetItem(int index)
		{
			return items[index];
		}
	}
	private List<Sample> samples;

	private List<Sample> pending;

	/// <summary>
	/// minValueIndex starts at -1 and all four indexes become 0 on the first Push.
	/// </summary>
	private int minKeyIndex;

	private int minValueIndex;

	private int maxKeyIndex;

	private int currentIndex;

	/// <summary>
	/// Zero means no anchor, so a real key of 0 can never act as one.
	/// </summary>
	private int anchorKey;

	public SlidingWindow()
	{
		samples = new List<Sample>();
		pending = new List<Sample>();
		minValueIndex = -1;
	}
	/// <summary>
	/// Only a strictly smaller value moves the min-value and current index, so ties keep the
	/// earlier sample. Pushing (5,2.0), (3,1.0), (7,4.0) leaves min key and min value at index 1,
	/// max key at 2 and current at 1.
	/// </summary>
	public void Push(int key, double value)
	{
		samples.Add(new Sample(key, value));
		if (samples.Count == 1)
		{
			minKeyIndex = 0;
			minValueIndex = 0;
			maxKeyIndex = 0;
			currentIndex = 0;
			return;
		}
		if (value < samples[minValueIndex].GetValue())
		{
			minValueIndex = samples.Count - 1;
			currentIndex = minValueIndex;
		}
		if (key < samples[minKeyIndex].GetKey())
		{
			minKeyIndex = samples.Count - 1;
		}
		if (key > samples[maxKeyIndex].GetKey())
		{
			maxKeyIndex = samples.Count - 1;
		}
	}
	/// <summary>
	/// With keepAnchor set, samples must be non-empty, since GetMinValueKey reads them.
	/// </summary>
	public void Advance(bool keepAnchor)
	{
		if (keepAnchor)
		{
			anchorKey = GetMinValueKey();
		}
		else
		{
			anchorKey = 0;
		}
		pending = samples;
		samples = new List<Sample>();
	}
	/// <summary>
	/// The first comparison reads GetMinKey, so at least one sample must be pushed after Advance
	/// before merging. Prepending shifts every stored index up by one. Interior keys are searched
	/// forward from where the last search stopped, and a key that has no match ends the merge,
	/// leaving the rest in pending.
	/// </summary>
	public void MergePending()
	{
		int index = 0;
		while (pending.Count > 0)
		{
			Sample sample = pending[0];
			pending.RemoveAt(0);
			if (sample.GetKey() < GetMinKey())
			{
				samples.Insert(0, sample);
				minKeyIndex = 0;
				minValueIndex++;
				maxKeyIndex++;
				currentIndex++;
			}
			else if (sample.GetKey() > GetMaxKey())
			{
				samples.Insert(samples.Count, sample);
				maxKeyIndex = samples.Count - 1;
				index = maxKeyIndex;
			}
			else
			{
				while (index < maxKeyIndex && GetKeyAt(index) < sample.GetKey())
				{
					index++;
				}

				if (GetKeyAt(index) == sample.GetKey())
				{
					samples[index] = sample;
				}
				else
				{
					return;
				}
			}
			// Without an anchor, a smaller value takes the min position; with one, the sample
			// whose key equals the anchor does.
			if ((anchorKey == 0 && GetValueAt(minValueIndex) > sample.GetValue()) || (anchorKey != 0 && sample.GetKey() == anchorKey))
			{
				minValueIndex = index;
				currentIndex = minValueIndex;
			}
		}
	}
	/// <summary>
	/// Items are inserted at the front, so item 0 is the most recently attached one.
	/// </summary>
	public void AttachValue(AnnotationEntry item, int index)
	{
		Sample val = samples[index];
		val.AddItem(item);
	}
	public bool IsBelowMaxKey()
	{
		return GetMinValueKey() < GetMaxKey();
	}
	public bool IsMinKeyBeforeValue()
	{
		return GetMinKey() < GetMinValueKey();
	}
	public int GetMinKey()
	{
		return GetKeyAt(minKeyIndex);
	}
	public int GetMinValueKey()
	{
		return GetKeyAt(minValueIndex);
	}
	public int GetMaxKey()
	{
		return GetKeyAt(maxKeyIndex);
	}
	public int GetCurrentKey()
	{
		return GetKeyAt(currentIndex);
	}
	public int GetKeyAt(int index)
	{
		return samples[index].GetKey();
	}
	public double GetCurrentValue()
	{
		return GetValueAt(currentIndex);
	}
	public double GetValueAt(int index)
	{
		return samples[index].GetValue();
	}
	/// <summary>
	/// Entries count in current block.
	/// </summary>
	public int GetCount()
	{
		return samples.Count;
	}
	/// <summary>
	/// Reads from the current sample, not from a sample chosen by index.
	/// </summary>
	public AnnotationEntry GetSampleAt(int index)
	{
		return samples[currentIndex].GetItem(index);
	}
	/// <summary>
	/// With current key 10 at index 3, a shift of 2 succeeds only if index 5 holds key 12; it then
	/// returns 2, otherwise 0.
	/// </summary>
	public int TryShiftWindow(int index)
	{
		if (index >= GetMinKey() - GetCurrentKey() && index <= GetMaxKey() - GetCurrentKey() && currentIndex + index >= 0 && currentIndex + index < samples.Count && GetKeyAt(currentIndex + index) == GetCurrentKey() + index)
		{
			currentIndex += index;
			return index;
		}
		return 0;
	}

	public void Reset()
	{
	}
}
