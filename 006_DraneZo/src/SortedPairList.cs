/*
 * Presents a flat node list as key/value pairs ordered by key, with key i at position 2i and its
 * value at 2i+1. Keys are converted through the KeyedTreeNode. Lookups scan linearly from the
 * start and stop at the first equal key.
 */
using System;

internal sealed class SortedPairList<T0> where T0 : IComparable
{
	private IMutableNodeList items;

	private KeyedTreeNode<T0> keyNode;

	public SortedPairList(KeyedTreeNode<T0> node, IMutableNodeList list)
	{
		items = list;
		keyNode = node;
	}

	internal IStreamObject GetValueAt(int index)
	{
		return items[index * 2 + 1];
	}

	internal T0 GetKeyAt(int index)
	{
		// Keys are stored as converted metadata and converted back on every read.
		return keyNode.ToMetadata(items[index * 2]);
	}

	public int GetCount()
	{
		return items.GetCount() / 2;
	}

	private int IndexOfKey(T0 key)
	{
		for (int i = 0; i < GetCount(); i++)
		{
			if (KeyedTreeNode<T0>.CompareKeys(key, GetKeyAt(i)) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	public IStreamObject GetByKey(T0 key)
	{
		int num = IndexOfKey(key);
		if (num != -1)
		{
			return GetValueAt(num);
		}
		return null;
	}

	public bool Remove(T0 key)
	{
		int num = IndexOfKey(key);
		if (num != -1)
		{
			// Once the key is removed, the value shifts down to the same position, which is why
			// both removals use num * 2. States are released only after both entries are out of
			// the list.
			IChannelState keyState = items[num * 2].GetWav();
			items.RemoveAt(num * 2);
			IChannelState valueState = items[num * 2].GetWav();
			items.RemoveAt(num * 2);
			if (keyState != null)
			{
				items.GetContainer().ReleaseState(keyState);
			}
			if (valueState != null)
			{
				items.GetContainer().ReleaseState(valueState);
			}
			return true;
		}
		return false;
	}

	public void Add(T0 key, IStreamObject value)
	{
		// Finds the first key not less than the new one. Equal keys are not replaced, so the new
		// pair goes before an existing equal key. Example: keys 1 and 5 with Add(3, v) stop at
		// pair 1, giving 1, a, 3, v, 5, b.
		int num = 0;
		while (num < GetCount() && KeyedTreeNode<T0>.CompareKeys(GetKeyAt(num), key) < 0)
		{
			num++;
		}
		if (num < GetCount())
		{
			// The value is inserted first, and inserting the key at the same position then pushes
			// the value to 2i+1.
			items.Insert(value, num * 2);
			items.Insert(keyNode.ToMetadata(key), num * 2);
			return;
		}
		items.Add(keyNode.ToMetadata(key));
		items.Add(value);
	}

	public void Set(T0 key, IStreamObject value)
	{
		int num = 0;
		while (num < GetCount() && KeyedTreeNode<T0>.CompareKeys(GetKeyAt(num), key) < 0)
		{
			num++;
		}
		if (num < GetCount())
		{
			// Unlike Add, an equal key here only has its value replaced.
			if (KeyedTreeNode<T0>.CompareKeys(GetKeyAt(num), key) == 0)
			{
				items[num * 2 + 1] = value;
				return;
			}
			items.Insert(value, num * 2);
			items.Insert(keyNode.ToMetadata(key), num * 2);
		}
		else
		{
			items.Add(keyNode.ToMetadata(key));
			items.Add(value);
		}
	}
}
