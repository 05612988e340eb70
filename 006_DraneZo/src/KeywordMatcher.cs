/*
 * Builds one query from the keys of a five-entry name table and runs it against the document. It
 * returns one EncodingSource for each matching attribute on each element found. The constructor
 * sets the provider's identity and title from decoded strings.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class KeywordMatcher : ProviderBase3, GroupItem
{
	public KeywordMatcher()
		: base(StringDecoder2.GetString(1580446127), StringDecoder2.GetString(1580446115))
	{
		SetTitle(StringDecoder2.GetString(1580445769));
	}

	internal override IList<EncodingSource> GetChildren(Document8 a)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringDecoder2.GetString(1580445711), StringDecoder2.GetString(1580445721));
		dictionary.Add(StringDecoder2.GetString(1580445737), StringDecoder2.GetString(1580445753));
		dictionary.Add(StringDecoder2.GetString(1580445903), StringDecoder2.GetString(1580445917));
		dictionary.Add(StringDecoder2.GetString(1580445932), StringDecoder2.GetString(1580490061));
		dictionary.Add(StringDecoder2.GetString(1580445950), StringDecoder2.GetString(1580445833));
		// Each key is formatted through the same template, and the results are joined with a
		// separator. The query therefore matches elements carrying any of the five names.
		string text = string.Join(StringDecoder2.GetString(1580704150), dictionary.Keys.Select((string s) => string.Format(StringDecoder2.GetString(1580446107), s)).ToArray());
		IEnumerable<DomElement> enumerable = from DomElement r in a.QuerySelectorAll(text)
			select r;
		foreach (DomElement item in enumerable)
		{
			ItemSet5 itemSet = Accessors.GetCollection(item);
			// Elements with no attribute items are skipped.
			if (itemSet.HasItems())
			{
				int num = itemSet.Count();
				// An element with several matching attributes yields one entry per match, each
				// wrapping the same element.
				for (int i = 0; i < num; i++)
				{
					string text2 = itemSet.GetItem(i).GetQualifiedName().GetLocalName();
					if (dictionary.ContainsKey(text2))
					{
						item.GetAttributeNode(text2);
						list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(item)));
					}
				}
			}
		}
		return list;
	}
}
