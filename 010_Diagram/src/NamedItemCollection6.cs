/*
 * Holds NamedCell items in a list seeded with one predefined cell, plus a separate Hashtable
 * NameIndex. The list and the index are never updated together: AddItem and RemoveItem change only
 * the list, and the key methods change only the index.
 */
using System.Collections;
using Aspose.Diagram;
internal sealed class NamedItemCollection6 : Aspose.Diagram.Collection<NamedCell>
{
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Collections.Hashtable NameIndex;
	
	public NamedItemCollection6()
	{
		// Position 0 is taken by this fixed cell, so the first AddItem returns index 1.
		this.InnerList.Add(new NamedCell(StringTable.GetString2(-231450312), 1, StringTable.GetString2(-231450353)));
        this.NameIndex = new System.Collections.Hashtable();
	}
	
	public System.Collections.ArrayList GetKeys()
	{
		System.Collections.ArrayList keys = new System.Collections.ArrayList();
		// Each key is cast to string. The returned list is a copy, so callers may change NameIndex
		// while walking it; its order follows the Hashtable.
		foreach (string name in this.NameIndex.Keys)
		{
			keys.Add(name);
		}
		return keys;
	}
	
	public bool ContainsKey(string name)
	{
		return this.NameIndex.ContainsKey(name);
	}

	public void RemoveKey(string name)
	{
		this.NameIndex.Remove(name);
	}

	public void ClearIndex()
	{
		this.NameIndex.Clear();
	}

	public int AddItem(NamedCell item)
	{
		this.InnerList.Add(item);
		int i = this.InnerList.Count - 1;
		return i;
	}

	public void RemoveItem(NamedCell item)
	{
		this.InnerList.Remove(item);
	}
}
