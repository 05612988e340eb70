/// <summary>
/// Report element that loads its own bindings on end and ignores both painter and begin calls.
/// </summary>
internal sealed class VoidNotifier : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580656539);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void SetPainter(LayoutNode6 node)
	{
	}

	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
