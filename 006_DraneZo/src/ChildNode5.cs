/*
 * Holds a node's visibility, name, keyed items and a cloned flag, and deep-copies the node in
 * Unwrap. Unwrap gets a blank node from CreateInstance, copies scalar state, registers a named
 * copy, clones each item with fpek, and recursively unwraps the children into the copy.
 */
using System.Collections.Generic;

internal abstract class ChildNode5 : iwy, IWrapper
{
	private bool visible;
	private Dictionary<string, ConverterBase4> items = new Dictionary<string, ConverterBase4>();

	private string name;

	private bool cloned;

	public abstract ChildNode5 CreateInstance();
	public bool GetVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public Dictionary<string, ConverterBase4> GetItems()
	{
		return items;
	}

	/// <summary>
	/// Returns null for a missing key, where the indexer would throw.
	/// </summary>
	internal ConverterBase4 FindItem(string key)
	{
		if (!items.ContainsKey(key))
		{
			return null;
		}

		return items[key];
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public bool IsCloned()
	{
		return cloned;
	}

	internal virtual bool IsIncludedInOutput()
	{
		return true;
	}

	internal virtual bool IsContainer()
	{
		return false;
	}

	internal virtual ChildNode5 GetOwner()
	{
		return null;
	}

	public virtual object Unwrap()
	{
		ChildNode5 copy = CreateInstance();
		copy.__nd06cf91e1459d4ee98f7aaf7(__n05268265f7a107692a5506fd());
		copy.cfpo(cfpn());
		copy.SetName(GetName());
		copy.cfpq(cfpp());
		// Both the source and the copy are flagged, so IsCloned is true on each afterwards.
		copy.cloned = true;
		cloned = true;
		if (!string.IsNullOrEmpty(GetName()))
		{
			cfpv().eydg()[GetName()] = (ConfigNode2)(object)copy;
		}
		// Emptied first so the copy holds only clones of this node's items, and Add cannot throw
		// on a key that CreateInstance already set.
		copy.items.Clear();
		using (Dictionary<string, ConverterBase4>.Enumerator enumerator = items.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, ConverterBase4> keyValuePair = enumerator.Current;
				copy.items.Add(keyValuePair.Key, (ConverterBase4)keyValuePair.Value.fpek());
			}
		}
		foreach (ChildNode5 item in cfpr().gfwl())
		{
			ChildNode5 childCopy = (ChildNode5)item.Unwrap();
			childCopy.cfpq(copy);
			copy.cfpr().gfwn(childCopy);
		}
		return copy;
	}
}
