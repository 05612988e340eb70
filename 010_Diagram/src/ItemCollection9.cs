/*
 * A list of FileNameBase items whose add method returns the new index and which can be looked up
 * by name.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Diagram;

internal sealed class ItemCollection9 : Collection<FileNameBase>
{
	public ItemCollection9()
	{
	}

	public int AddItem(FileNameBase item)
	{
		InnerList.Add(item);
		// Returns the new item's zero-based index, e.g. 2 after adding to a list that held two
		// items.
		int result = InnerList.Count - 1;
		return result;
	}

	public void RemoveItem(FileNameBase item)
	{
		InnerList.Remove(item);
	}

	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public FileNameBase this[string name]
	{
		get
		{
			// A null or empty name gives null; otherwise the first item whose name is exactly
			// equal (case-sensitive) is returned, or null if none matches.
			if (name == null || name.Length == 0)
			{
				return null;
			}
			FileNameBase result = null;
			foreach (FileNameBase item in this.InnerList)
			{
				if (item.GetName() != null && item.GetName().Equals(name))
				{
					return item;
				}
			}
			return result;
		}
	}
}
