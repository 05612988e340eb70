internal sealed class CloneableCollection : DualListNode<PathElement, TextElement>
{
	/// <summary>
	/// Clones the current instance.
	/// </summary>
	/// <returns>The copy of the current instance.</returns>
	public override object GetResult()
	{
		CloneableCollection wpc = new CloneableCollection();

		// Path elements are copied through Copy. Text elements are rebuilt field by field, with
		// rotation and spacing set separately.
		foreach (PathElement grw in firstItems)
		{
			wpc.GetFirstItems().Add(grw.Copy());
		}
		// A null second list is skipped, leaving the copy's list as constructed.
		if (secondItems != null)
		{
			foreach (TextElement r in secondItems)
			{
				TextElement pr = new TextElement(r.GetText(), r.GetFont(), r.GetFontSize(), r.GetColor(), r.GetPosition(), r.GetStyle(), r.GetScale());
				pr.SetRotation(r.GetRotation());
				pr.SetSpacing(r.GetSpacing());
				wpc.GetSecondItems().Add(pr);
			}
		}
		wpc.isEnabled = isEnabled;
		wpc.kind = kind;
		return wpc;
	}
}
