/*
 * A document rule that reports elements of two tag names standing beside option or option-group
 * siblings without an accepted parent. GetChildren runs one pass per tag name and returns one
 * EncodingSource per flagged element, each wrapping the element with that pass's message.
 */
using System.Linq;

internal sealed class SiblingSpacingRule : ProviderBase3, IRule
{
	public SiblingSpacingRule() : base(StringDecoder2.GetString(1580444098), StringDecoder2.GetString(1580444116))
	{
		SetTitle(StringDecoder2.GetString(1580444159));
		SetTags(new string[3]
		{
			StringDecoder2.GetString(1580444093),
			StringDecoder2.GetString(1580539875),
			StringDecoder2.GetString(1580487058)
		});
	}

	internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
	{
		System.Collections.Generic.List<EncodingSource> list = new System.Collections.Generic.List<EncodingSource>();
		foreach (DomElement li in System.Linq.Enumerable.Select<Element6, DomElement>(document.GetElementsByTagName(StringDecoder2.GetString(1580539875)), (Element6 w) => w as DomElement))
		{
			bool flag = false;
			// An element is flagged when either adjacent element sibling is an OptionElement and
			// its parent is absent or is neither an OptGroupElement nor a FormControl.
			if (li.NextElementSibling is OptionElement || li.PreviousElementSibling is OptionElement)
			{
				if (li.ParentElement == null)
				{
					flag = true;
				}
				else if (!(li.ParentElement is OptGroupElement) && !(li.ParentElement is FormControl))
				{
					flag = true;
				}
			}
			if (flag)
			{
				list.Add(new EncodingSource(this, StringDecoder2.GetString(1580444082), new ContentWrapper2(li)));
			}
		}
		foreach (DomElement li2 in System.Linq.Enumerable.Select<Element6, DomElement>(document.GetElementsByTagName(StringDecoder2.GetString(1580444093)), (Element6 l) => l as DomElement))
		{
			// This pass uses the same sibling test against OptGroupElement, but only a FormControl
			// parent exempts the element, and a null parent is flagged.
			bool num = (li2.NextElementSibling is OptGroupElement || li2.PreviousElementSibling is OptGroupElement) && ((li2.ParentElement == null) ? true : !(li2.ParentElement is FormControl));
			ContentWrapper2 val = new ContentWrapper2(li2);
			if (num)
			{
				list.Add(new EncodingSource(this, StringDecoder2.GetString(1580443733), val));
			}
		}
		return list;
	}
}
