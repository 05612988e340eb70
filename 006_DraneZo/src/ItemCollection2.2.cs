/*
 * Gathers items and, for an element, runs over the style every visitor the items yield, changing
 * the style in place and returning it.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ItemCollection2 : FactoryBase, IStyleTransformer
{
	private readonly List<Item> items = new List<Item>();

	public void Apply(Item item)
	{
		items.Add(item);
	}

	public CssStyleDeclaration Transform(Element6 element, CssStyleDeclaration style)
	{
		// Visitors run in the order items were added, and within each item in the order chmj and
		// dyyj yield them.
		foreach (ILinkVisitor visitor in items.SelectMany(item => item.chmj(element)).SelectMany(child => child.dyyj()))
		{
			visitor.Visit(element, style);
		}
		return style;
	}
}
