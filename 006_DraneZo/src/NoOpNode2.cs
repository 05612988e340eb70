/// <summary>
/// A report element whose begin and body steps emit nothing; only its end step does work, loading
/// bindings onto itself.
/// </summary>
internal sealed class NoOpNode2 : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580655749);
	}

	public override void EmitEnd()
	{
		this.LoadBindings(this);
	}

	public override void EmitBody(LayoutNode6 node)
	{
	}

	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
