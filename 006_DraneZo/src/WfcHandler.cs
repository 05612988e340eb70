/// <summary>
/// Serializes TextLabel nodes under the name "TextLabel", refusing any that are also
/// VisitorAcceptor2. The header writes the visible and scale values through bbjz, and the footer
/// writes nothing. Reading sets each value only when the reader has that key, so a missing key
/// leaves the label's current value, starting from a new TextLabel built by CreateModel.
/// </summary>
internal class WfcHandler : ControlSerializer
{
	protected override string Name()
	{
		return "TextLabel";
	}

	public override bool CanHandle(Node5 node)
	{
		if (node is VisitorAcceptor2)
		{
			return false;
		}
		return node is TextLabel;
	}

	protected override void WriteHeader(Element2 element, StreamHandler handler)
	{
		TextLabel label = element as TextLabel;
		handler.GetSession().bbjz("visible", label.GetVisible3());
		handler.GetSession().bbjz("scale", label.GetScale2());
	}

	protected override void WriteFooter(Element2 element, StreamHandler handler)
	{
	}

	protected override void ReadExtras(Element2 element, ScopedValueReader reader)
	{
		TextLabel label = element as TextLabel;
		if (reader.TryGetBool("visible", out bool visible))
		{
			label.SetVisible4(visible);
		}
		if (reader.TryGetFloat("scale", out float scale))
		{
			label.SetScale2(scale);
		}
	}

	protected override Element2 CreateModel()
	{
		return new TextLabel();
	}
}
