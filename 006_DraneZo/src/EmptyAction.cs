/// <summary>
/// Report element with a decoded name that writes nothing at begin or content and loads its
/// bindings when it ends.
/// </summary>
internal sealed class EmptyAction : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580695337);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void EmitContent(LayoutNode6 node)
	{
	}

	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
