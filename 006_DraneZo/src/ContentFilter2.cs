/*
 * Checks CSS style rules and DOM elements and reports matching rules as descriptors. The element
 * overload of CollectRulesFor returns nothing when StringSlices.djvi holds for the element's text,
 * and otherwise defers to the base collector. The rule overload first passes the rule's
 * declaration (hqzt) to __nf8dfeaff9666a8b03d978542. Only when that returns false does it run the
 * rule's selector (hqzs) and look for an element whose text fails djvi. The filter, cast and test
 * delegates are built once and kept in static fields of PredicateCache.
 */
using System;

using System.Collections.Generic;

using System.Linq;

internal sealed class ContentFilter2 : StyleRuleCollector
{
	[System.Serializable]
	private sealed class PredicateCache
	{
		public static readonly PredicateCache Instance = new PredicateCache();

		public static Func<Node4, bool> TextFilter;

		public static Func<Node4, Element6> TextSelector;

		public static Func<Element6, bool> TextPredicate;

		internal bool IsEmptyText(Element6 element)
		{
			return !StringSlices.djvi(element.TextContent);
		}
	}

	public ContentFilter2()
		: base(StringDecoder2.GetString(1580488014), StringDecoder2.GetString(1580488000))
	{
		SetTitle(StringDecoder2.GetString(1580488036));
		SetTags(ElementHelper.fallbackTags);
	}

	/// <summary>
	/// Returns false as soon as either looked-up property is a primitive value whose type code is
	/// neither 2 nor 3. Absent or non-primitive values pass, so a declaration with neither property
	/// returns true and CollectRulesFor skips the rule.
	/// </summary>
	protected override bool __nf8dfeaff9666a8b03d978542(ICssStyleDeclaration declaration)
	{
		CssValue3 firstValue = declaration.GetPropertyCssValue(StringDecoder2.GetString(1580725828));
		CssValue3 secondValue = declaration.GetPropertyCssValue(StringDecoder2.GetString(1580724628));
		if (firstValue != null && firstValue is CssPrimitiveValue)
		{
			ushort primitiveType = ((firstValue as CssPrimitiveValue).PrimitiveType);
			if (primitiveType != 3 && primitiveType != 2)
			{
				return false;
			}
		}
		if (secondValue != null && secondValue is CssPrimitiveValue)
		{
			ushort primitiveType2 = ((secondValue as CssPrimitiveValue).PrimitiveType);
			if (primitiveType2 != 3 && primitiveType2 != 2)
			{
				return false;
			}
		}
		return true;
	}

	public override System.Collections.Generic.IList<IFormatOptions> CollectRulesFor(DomElement element, bool flag)
	{
		System.Collections.Generic.List<IFormatOptions> list = new System.Collections.Generic.List<IFormatOptions>();
		if (StringSlices.djvi(element.TextContent))
		{
			return list;
		}
		return base.CollectRulesFor(element, flag);
	}

	public override System.Collections.Generic.IList<IFormatOptions> CollectRulesFor(ICssStyleRule rule, Document8 document, bool flag)
	{
		System.Collections.Generic.List<IFormatOptions> list = new System.Collections.Generic.List<IFormatOptions>();
		if (!__nf8dfeaff9666a8b03d978542(rule.hqzt))
		{
			System.Collections.Generic.IEnumerable<Node4> nodes = document.QuerySelectorAll(rule.hqzs);
			Func<Node4, bool> func = PredicateCache.TextFilter;
			if (func == null)
			{
				func = delegate(Node4 node)
				{
					return node is Element6;
				};
				PredicateCache.TextFilter = func;
			}
			System.Collections.Generic.IEnumerable<Node4> source = System.Linq.Enumerable.Where(nodes, func);
			Func<Node4, Element6> func2 = PredicateCache.TextSelector;
			if (func2 == null)
			{
				func2 = delegate(Node4 node)
				{
					return (Element6)node;
				};
				PredicateCache.TextSelector = func2;
			}
			// At most one descriptor is added per rule, however many elements match; an empty
			// selection adds none.
			if (System.Linq.Enumerable.Any(System.Linq.Enumerable.Where(System.Linq.Enumerable.Select<Node4, Element6>(source, func2), PredicateCache.TextPredicate ?? (PredicateCache.TextPredicate = new Func<Element6, bool>(PredicateCache.Instance.IsEmptyText)))))
			{
				list.Add(DescriptorBase2.bkxg(flag, new ContentWrapper2(rule), GetDescription()));
			}
		}
		return list;
	}
}
