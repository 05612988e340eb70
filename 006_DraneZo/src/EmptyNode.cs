/// <summary>
/// Emits no begin or body output; at the end it only calls LoadBindings on itself.
/// </summary>
internal sealed class EmptyNode : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.DecodeString(1580656406);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void EmitBody(LayoutNode6 a)
	{
	}

	public override void EmitBegin(LayoutNode6 a)
	{
	}
}
