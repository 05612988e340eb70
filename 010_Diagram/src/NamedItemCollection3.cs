/*
 * NamedReference collection; the string indexer scans in list order and returns the first item
 * whose Name() exactly equals the key, or null if none does.
 */
using Aspose.Diagram;

internal sealed class NamedItemCollection3 : Collection<NamedReference>
{
	public NamedItemCollection3()
	{
	}

	public void RemoveItem(NamedReference item)
	{
		InnerList.Remove(item);
	}

	[System.Runtime.CompilerServices.IndexerName("agmo")]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public NamedReference this[string name]
	{
		get
		{
			NamedReference result = null;
			foreach (NamedReference item in InnerList)
			{
				if (item.Name() == name)
				{
					result = item;
					break;
				}
			}
			return result;
		}
	}
}
