/*
 * Rule provider that finds tagged child elements under container elements and keeps those whose
 * checked attribute is empty. It turns each kept element into an EncodingSource tagged with this
 * provider and its description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemCollectionProvider2 : ProviderBase3, IRule
{
	public ItemCollectionProvider2()
		: base(StringDecoder2.GetString(1580485440), StringDecoder2.GetString(1580485466))
	{
		this.SetTitle(StringDecoder2.GetString(1580485483));
		this.SetTags(new string[1] { StringDecoder2.GetString(1580485409) });
	}

	internal override IList<EncodingSource> GetChildren(Document8 document)
	{
		List<EncodingSource> list = new List<EncodingSource>();
		// Containers without tagged children, or without any that pass the filter, add nothing; an
		// empty document yields an empty list.
		foreach (Element6 element in document.GetElementsByTagName(StringDecoder2.GetString(1580658821)))
		{
			HtmlCollection children = element.GetElementsByTagName(StringDecoder2.GetString(1580485409));
			if (!Enumerable.Any<Element6>((IEnumerable<Element6>)children))
			{
				continue;
			}
			// The filter and mapper delegates are built on first use and kept in static fields for
			// reuse. Elements that are not DomElement become null here.
			IEnumerable<DomElement> enumerable = Enumerable.Select<Element6, DomElement>(Enumerable.Where<Element6>((IEnumerable<Element6>)children, ItemPredicates.CachedPredicate ?? (ItemPredicates.CachedPredicate = new Func<Element6, bool>(ItemPredicates.Instance.HasName))), (Func<Element6, DomElement>)((Element6 node) => node as DomElement));
			if (!Enumerable.Any<DomElement>(enumerable))
			{
				continue;
			}
			foreach (ContentWrapper2 item in Enumerable.Select<DomElement, ContentWrapper2>(enumerable, ItemPredicates.CachedItemMapper ?? (ItemPredicates.CachedItemMapper = new Func<DomElement, ContentWrapper2>(ItemPredicates.Instance.CreateItem))))
			{
				// One source is added per kept element.
				list.Add(new EncodingSource((ProviderBase3)this, this.GetDescription(), item));
			}
		}
		return list;
	}

	[Serializable]
	private sealed class ItemPredicates
	{
		public static Func<Element6, bool> CachedPredicate;

		public static Func<Element6, DomElement> CachedSelector;

		public static Func<DomElement, ContentWrapper2> CachedItemMapper;

		public static readonly ItemPredicates Instance = new ItemPredicates();

		/// <summary>
		/// True when the attribute is missing or empty, so only such elements are kept.
		/// </summary>
		internal bool HasName(Element6 element)
		{
			return string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580653315)));
		}

		internal ContentWrapper2 CreateItem(DomElement element)
		{
			return new ContentWrapper2(element);
		}
	}
}
