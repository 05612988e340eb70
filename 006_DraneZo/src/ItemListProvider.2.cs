/*
 * Provider registered with a name, description, category and four aliases that reports elements
 * lacking a matching entry among an owner node's children. For each owner node from the context it
 * walks a second element query, and for each element carrying the key attribute it adds a binding
 * unless some child of that owner with the required attribute value already names the same target.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemListProvider : NamedProvider, IItemProvider
{
	public ItemListProvider()
		: base(StringTable5.Lookup(-845019400), StringTable5.Lookup(-845019506))
	{
		SetCategory(StringTable5.Lookup(-845019485));
		SetAliases(new string[4]
		{
			StringTable5.Lookup(-845019695),
			StringTable5.Lookup(-845019675),
			StringTable5.Lookup(-845019671),
			StringTable5.Lookup(-845019311)
		});
	}

	internal override IList<ElementBinding> GetItems(Context4 context)
	{
		List<ElementBinding> list = new List<ElementBinding>();
		// The element query runs over the whole context once per owner, so one element can yield a
		// binding for each owner.
		foreach (HtmlElement owner in context.GetNodes(StringTable5.Lookup(-845019291)).Select((Node3 node) => (HtmlElement)(object)node))
		{
			foreach (HtmlElement item in context.GetElements(StringTable5.Lookup(-845019671)).Select((Element6 element) => element as HtmlElement))
			{
				if (!item.HasAttribute(StringTable5.Lookup(-845019402)))
				{
					continue;
				}
				string targetName = item.GetAttribute(StringTable5.Lookup(-845019402));
				CellList source = owner.GetChildren(StringTable5.Lookup(-845019311));
				// An owner with no children produces no bindings at all.
				if (source.Any())
				{
					bool flag = source.Where((Element6 element) => element.GetAttribute(StringTable5.Lookup(-845019440)) == StringTable5.Lookup(-845019419)).Any((Element6 element) => element.GetAttribute(StringTable5.Lookup(-845019402)) == targetName);
					if (!flag)
					{
						list.Add(new ElementBinding(this, GetCategory(), new ObjectKindWrapper(item)));
					}
				}
			}
		}
		return list;
	}
}
