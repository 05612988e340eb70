/// <summary>
/// Builds an independent copy of the collection. Each path is deep-copied, and each text block is
/// rebuilt from its getters, with its annotation and resource set again afterwards. The secondary
/// list is walked only when it is not null. The two state fields are then carried over unchanged.
/// </summary>
internal sealed class CollectionCloner : CollectionState<GraphicsPath2, TextBlock2>
{
	public override object GetTag()
	{
		CollectionCloner clone = new CollectionCloner();
		foreach (GraphicsPath2 current in items)
		{
			clone.GetItems().Add(current.DeepCopy());
		}
		if (geix != null)
		{
			foreach (TextBlock2 current2 in geix)
			{
				TextBlock2 copy = new TextBlock2(current2.GetFont(), current2.GetStyleSource(), current2.GetTextRun(), current2.GetLocation(), current2.GetText(), current2.GetSize(), current2.GetTolerance());
				copy.SetAnnotation(current2.GetTree());
				copy.SetResource(current2.GetResource());
				clone.GetSecondaryItems().Add(copy);
			}
		}
		clone.isDirty = isDirty;
		clone.geiz = geiz;
		return clone;
	}
}
