using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Finds elements that match any of five keys and reports one entry per item whose key name is
/// among them.
/// </summary>
internal sealed class CatalogResolver : CatalogBase, ICatalog
{
	public CatalogResolver()
		: base(StringTable2.GetString2(2122043402), StringTable2.GetString2(2122043510))
	{
		RegisterName(StringTable2.GetString2(2122043500));
	}
	
	internal override IList<ColumnItem> ResolveTargets(DocumentContext2 pd)
	{
		int num;
		ItemSet itemSet;
		List<ColumnItem> list = new List<ColumnItem>();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable2.GetString2(2122043562), StringTable2.GetString2(2122043548));
		dictionary.Add(StringTable2.GetString2(2122043532), StringTable2.GetString2(2122043644));
		dictionary.Add(StringTable2.GetString2(2122043626), StringTable2.GetString2(2122043608));
		dictionary.Add(StringTable2.GetString2(2122043593), StringTable2.GetString2(2122069280));
		dictionary.Add(StringTable2.GetString2(2122044219), StringTable2.GetString2(2122044204));
		// Each key is formatted with a fixed pattern, and the results are joined into one search
		// string.
		string text = string.Join(StringTable2.GetString2(2122308544), (from key in dictionary.Keys
			select string.Format(StringTable2.GetString2(2122043422), key)).ToArray());
		IEnumerable<SourceItem> source = pd.FindElements(text);
		foreach (ElementNode4 item in source.Select((SourceItem sourceItem) => (ElementNode4)(object)sourceItem))
		{
			itemSet = ElementLookup.GetItems(item);
			// Elements without items produce no entries.
			if (!itemSet.HasItems())
			{
				continue;
			}
			
			{
				int count = itemSet.GetCount();
				num = 0;
				// An element is added once for each of its items whose key name is in the set, and
				// its key is set to that name each time.
				while (num < count)
				{
					string key2 = itemSet.GetItem(num).GetKey().GetName();
					if (dictionary.ContainsKey(key2))
					{
						item.SetKey(key2);
						ColumnItem item2 = new ColumnItem(this, GetCategory(), new ElementEntry(item));
						list.Add(item2);
					}
					num++;
				}
			}
		}
		return list;
	}
}
