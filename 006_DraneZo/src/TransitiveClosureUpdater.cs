/// <summary>
/// Grows the document's observer list before base processing runs. The empty key is added first if
/// missing. Then the components the font collects for each listed item are added if they are not
/// already present.
/// </summary>
internal sealed class TransitiveClosureUpdater : FontWriter2
{
	public override void Process()
	{
		TrackedDocument document = (TrackedDocument)Source;
		if (!document.GetObservers().ContainsItem(SymbolKey.GetEmpty()))
		{
			document.GetObservers().AddItem(SymbolKey.GetEmpty());
		}
		ObservableItemList components = new ObservableItemList();
		// Additions are gathered separately and appended after the loop, so the observer list does
		// not change while it is being enumerated.
		ObservableItemList additions = new ObservableItemList();
		foreach (GlyphInfo item in document.GetObservers())
		{
			components.ClearItems();
			((OpenTypeFont)document.GetLazyInner()).CollectComponents(item, components);
			if (components.Count <= 0)
			{
				continue;
			}
			foreach (GlyphInfo item2 in components)
			{
				if (!document.GetObservers().ContainsItem(item2) && !additions.ContainsItem(item2))
				{
					additions.AddItem(item2);
				}
			}
		}
		foreach (GlyphInfo item3 in additions)
		{
			if (!document.GetObservers().ContainsItem(item3))
			{
				document.GetObservers().AddItem(item3);
			}
		}
		base.Process();
	}
}
