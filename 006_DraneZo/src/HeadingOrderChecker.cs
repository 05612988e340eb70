/*
 * A rule that finds elements matching a fixed selector. For each adjacent pair in document order
 * that shares a parent, it reports both elements when the first one's level number is higher than
 * the second's.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class HeadingOrderChecker : ProviderBase3, IRule
{
	public HeadingOrderChecker()
		: base(StringDecoder2.GetString(1580489959), StringDecoder2.GetString(1580489977))
	{
		SetTitle(StringDecoder2.GetString(1580489860));
		SetTags(new string[6]
		{
			StringDecoder2.GetString(1580493918),
			StringDecoder2.GetString(1580493905),
			StringDecoder2.GetString(1580493928),
			StringDecoder2.GetString(1580493923),
			StringDecoder2.GetString(1580493946),
			StringDecoder2.GetString(1580493837)
		});
	}

	internal override IList<EncodingSource> GetChildren(Document8 tree)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		IEnumerable<Node4> obj = tree.QuerySelectorAll(StringDecoder2.GetString(1580489917));
		DomElement[] array = obj.Select(node => node as DomElement).ToArray();
		for (int i = 0; i < array.Length - 1; i++)
		{
			DomElement element = array[i];
			DomElement element2 = array[i + 1];
			if (element.ParentElement.IsSameNode(element2.ParentElement))
			{
				// The level is the tag name with a fixed prefix removed, parsed by
				// Convert.ToInt32, so a remainder that is not an integer throws FormatException.
				// Levels 3 then 2 add two results, and an element can be reported twice when it
				// sits in two such pairs.
				int num = Convert.ToInt32(element.TagName.Replace(StringDecoder2.GetString(1580565810), string.Empty));
				int num2 = Convert.ToInt32(element2.TagName.Replace(StringDecoder2.GetString(1580565810), string.Empty));
				if (num > num2)
				{
					list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(array[i])));
					list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(array[i + 1])));
				}
			}
		}
		return list;
	}
}
