/*
 * Grows a node's glyph set with the glyphs its members depend on, then continues with the base
 * expansion. The Version2.GetZero() item is added first if absent, so its dependencies are
 * gathered too.
 */
using DraneZo;

internal sealed class DependencyClosureRule : AnalyzerBase
{
	public override void ExpandDependencies()
	{
		DependencyNode node = (DependencyNode)this.akba;
		if (!node.__n6ac74989f7d2975f445ac22c().ContainsItem(Version2.GetZero()))
		{
			node.__n6ac74989f7d2975f445ac22c().AddItem(Version2.GetZero());
		}
		// New glyphs are gathered in a separate list and added after the loop, so the set does not
		// change while it is enumerated. Glyphs added this way are not themselves scanned in this
		// call.
		ObservableItemList dependencies = new ObservableItemList();
		ObservableItemList missing = new ObservableItemList();
		foreach (object item in node.__n6ac74989f7d2975f445ac22c())
		{
			// Cleared for each glyph, so the list holds only that glyph's dependencies as reported
			// by the FontFile2 call.
			dependencies.ClearItems();
			((FontFile2)node.__nd71ee221c22b796f3147536e()).__n4f0a794c0f3fae46ffe3892b((Glyph)item, dependencies);
			if (dependencies.Count > 0)
			{
				foreach (object dependency in dependencies)
				{
					Glyph glyph = (Glyph)dependency;
					if (!node.__n6ac74989f7d2975f445ac22c().ContainsItem(glyph) && !missing.ContainsItem(glyph))
					{
						missing.AddItem(glyph);
					}
				}
			}
		}
		foreach (object candidate in missing)
		{
			Glyph glyph2 = (Glyph)candidate;
			if (!node.__n6ac74989f7d2975f445ac22c().ContainsItem(glyph2))
			{
				node.__n6ac74989f7d2975f445ac22c().AddItem(glyph2);
			}
		}
		base.ExpandDependencies();
	}
}
