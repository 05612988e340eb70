/// <summary>
/// Base for checks that collect style findings: subclasses decide compliance, and GetChildren
/// gathers one result for each non-compliant matched style-sheet rule and each non-compliant
/// element found by a decoded selector, wrapping each in an EncodingSource owned by this collector.
/// </summary>
internal abstract class StyleRuleCollector : ProviderBase3, TextItem2
{
	protected abstract bool IsCompliant(ICssStyleDeclaration style);

	internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
	{
		System.Collections.Generic.List<EncodingSource> list = new System.Collections.Generic.List<EncodingSource>();
		BrowserWindow window = document.Context.Window;
		System.Collections.Generic.List<IFormatOptions> list2 = new System.Collections.Generic.List<IFormatOptions>();
		// Style-sheet rules are gathered first and elements second, and the output keeps that
		// order.
		foreach (StyleSheet styleSheet in document.StyleSheets)
		{
			foreach (ICssStyleRule item in ContrastAnalyzer.FindMatchingRules(styleSheet, document))
			{
				list2.AddRange(CollectRulesFor(item, document, IsEnabled()));
			}
		}
		// IsEnabled is read again for every rule and element, so each result records the flag at
		// the time it was collected.
		foreach (DomElement item2 in System.Linq.Enumerable.Select<Node4, DomElement>(document.QuerySelectorAll(StringDecoder2.GetString(1580446946)), node => node as DomElement))
		{
			list2.AddRange(CollectRulesFor(item2, IsEnabled()));
		}
		foreach (IFormatOptions item3 in list2)
		{
			list.Add(new EncodingSource(this, item3));
		}
		return list;
	}

	public virtual System.Collections.Generic.IList<IFormatOptions> CollectRulesFor(ICssStyleRule rule, Document8 document, bool enabled)
	{
		System.Collections.Generic.List<IFormatOptions> list = new System.Collections.Generic.List<IFormatOptions>();
		// A compliant style yields an empty list; an override may return any number of entries per
		// rule.
		if (!IsCompliant(rule.Style))
		{
			list.Add(DescriptorBase2.Create(enabled, new ContentWrapper2(rule), GetDescription()));
		}
		return list;
	}

	public virtual System.Collections.Generic.IList<IFormatOptions> CollectRulesFor(DomElement element, bool enabled)
	{
		System.Collections.Generic.List<IFormatOptions> list = new System.Collections.Generic.List<IFormatOptions>();
		if (!IsCompliant(element.Style))
		{
			list.Add(DescriptorBase2.Create(enabled, new ContentWrapper2(element), GetDescription()));
		}
		return list;
	}
}
