/*
 * Descriptor provider that wraps every element carrying its tag in a ContentWrapper2. It returns
 * each wrapped element as an EncodingSource bound to this provider and its description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SimpleItemProvider : ProviderBase3, IDescriptorProvider
{
	public SimpleItemProvider()
		: base(StringDecoder2.GetString(1580487236), StringDecoder2.GetString(1580487599))
	{
		this.SetTitle(StringDecoder2.GetString(1580487262));
		this.SetTags(new string[1] { StringDecoder2.GetString(1580487599) });
	}

	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		HtmlCollection source = document.GetElementsByTagName(StringDecoder2.GetString(1580487599));
		// Built once and kept in a static field; the cast yields null for elements that are not
		// DomElement.
		Func<Element6, DomElement> selector = ItemCache.CachedSelector ?? (ItemCache.CachedSelector = new Func<Element6, DomElement>(ItemCache.Instance.SelectItem));
		IEnumerable<DomElement> items = Enumerable.Select<Element6, DomElement>((IEnumerable<Element6>)source, selector);
		// The query is lazy, so the foreach runs the cast over the collection again after Any;
		// with no matches the list comes back empty.
		if (Enumerable.Any<DomElement>(items))
		{
			foreach (ContentWrapper2 item in Enumerable.Select<DomElement, ContentWrapper2>(items, (Func<DomElement, ContentWrapper2>)((DomElement element) => new ContentWrapper2(element))))
			{
				list.Add(new EncodingSource((ProviderBase3)this, this.GetDescription(), item));
			}
		}
		return list;
	}

	[Serializable]
	private sealed class ItemCache
	{
		public static Func<Element6, DomElement> CachedSelector;

		public static Func<DomElement, ContentWrapper2> CachedItemMapper;

		public static readonly ItemCache Instance = new ItemCache();

		internal DomElement SelectItem(Element6 element)
		{
			return element as DomElement;
		}
	}
}
