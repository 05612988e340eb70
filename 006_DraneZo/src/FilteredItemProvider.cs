/*
 * Selects nodes from the context with a looked-up query, keeps elements that have one attribute
 * present but empty while a second attribute is non-empty, and wraps each in an ElementBinding
 * under this provider's category.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Provides the elements whose marker attribute is present but empty while a second attribute is set.
/// </summary>
internal sealed class FilteredItemProvider : NamedProvider, IItemProvider
{
	public FilteredItemProvider()
		: base(StringTable5.Lookup(-844762138), StringTable5.Lookup(-844764381))
	{
		SetCategory(StringTable5.Lookup(-844762132));
		SetAliases(new string[] { StringTable5.Lookup(-844711672) });
	}

	internal override IList<ElementBinding> GetItems(Context4 context)
	{
		List<ElementBinding> result = new List<ElementBinding>();
		NodeListBase nodes = context.SelectNodes(StringTable5.Lookup(-844759976));
		IEnumerable<HtmlElement> elements = ((IEnumerable<Node3>)nodes).Select(node => node as HtmlElement);
		// HasAttribute screens out elements without the attribute, so the zero-length test below
		// matches only a present, empty value.
		foreach (HtmlElement element in elements.Where(element => element.HasAttribute(StringTable5.Lookup(-844661266))))
		{
			if (element.GetAttribute(StringTable5.Lookup(-844661266)).Length == 0
				&& !string.IsNullOrEmpty(element.GetAttribute(StringTable5.Lookup(-844728507))))
			{
				result.Add(new ElementBinding(this, GetCategory(), new ObjectKindWrapper(element)));
			}
		}

		return result;
	}
}
