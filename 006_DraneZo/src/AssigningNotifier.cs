/// <summary>
/// Report element that loads its own bindings on end and keeps any painter node given.
/// </summary>
internal sealed class AssigningNotifier : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580636711);
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void SetPainter(LayoutNode6 node)
	{
		Painter = node;
	}
}
