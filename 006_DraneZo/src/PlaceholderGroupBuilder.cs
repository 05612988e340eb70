/*
 * Turns matched elements of a into qdp groups. The constructor passes fixed table strings to the
 * base, dddq and dmyj. BuildGroups adds one qdp per qualifying child, each wrapped in icy and
 * tagged with dddr().
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class PlaceholderGroupBuilder : ngq, jaj
{
	public PlaceholderGroupBuilder()
		: base(StringTable.gqox(-1695581014), StringTable.gqox(-1695581028))
	{
		dddq(StringTable.gqox(-1695581037));
		dmyj(new string[1] { StringTable.gqox(-1695580983) });
	}

	internal override IList<qdp> BuildGroups(dky a)
	{
		List<qdp> list = new List<qdp>();
		foreach (IElement p in a.elad(StringTable.gqox(-1695690908)))
		{
			IEnumerable<IElement> elements = p.bwpr(StringTable.gqox(-1695580983));
			if (!elements.Any())
			{
				continue;
			}
			// Only children whose looked-up attribute is null or empty qualify, and a child that
			// is not an HtmlElementBase becomes null through the as cast.
			IEnumerable<HtmlElementBase> placeholders = elements
				.Where(i => string.IsNullOrEmpty(i.bwpd(StringTable.gqox(-1695685406))))
				.Select(i => i as HtmlElementBase);
			if (placeholders.Any())
			{
				foreach (icy item in placeholders.Select(m => new icy(m)))
				{
					list.Add(new qdp(this, dddr(), item));
				}
			}
		}
		return list;
	}
}
