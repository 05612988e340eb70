/// <summary>
/// Copies one keyed entry from another argument node when that node holds it. It renders as the
/// name property found through the owner document's resolver, or as an empty string when that value
/// is null.
/// </summary>
internal class PropertyHolder : ArgumentNode
{
	internal void SetNamedValue(Value2 value)
	{
		ArgumentNode node = value as ArgumentNode;
		if ((Value2)node == null || !node.ContainsKey((Value2)StringTable5.Lookup(-843810778)))
		{
			return;
		}
		Value2 item = node.GetValue((Value2)StringTable5.Lookup(-843810778));
		this.SetValue((Value2)StringTable5.Lookup(-843810778), item);
	}

	public override string ToString()
	{
		string text = this.GetOwner().GetDocument().GetContext().GetServices().GetPropertyResolver().Resolve(this, PropertyKeys.Name).GetValue() != null ? this.GetOwner().GetDocument().GetContext().GetServices().GetPropertyResolver().Resolve(this, PropertyKeys.Name).GetValue().ToString() : null;
		if (text != null)
		{
			return text;
		}
		return string.Empty;
	}
}
