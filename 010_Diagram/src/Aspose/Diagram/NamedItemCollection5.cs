/*
 * A collection of KeyValueEntry items that supports removing an entry and looking one up by key.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Aspose.Diagram
{
	internal sealed class NamedItemCollection5 : Collection<KeyValueEntry>
	{
		public NamedItemCollection5()
		{
		}

		public void RemoveItem(KeyValueEntry item)
		{
			base.InnerList.Remove(item);
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never), IndexerName("ItemByKey")]
		public KeyValueEntry this[string key]
		{
			// Scans in insertion order and returns the first entry whose Key() equals key, or null
			// when none matches or the list is empty.
			get
			{
				KeyValueEntry result = null;
				foreach (KeyValueEntry entry in base.InnerList)
				{
					if (entry.Key() == key)
					{
						result = entry;
						break;
					}
				}
				return result;
			}
		}

	}
}
