/// <summary>
/// A report element whose name is a fixed string. Ending it loads its own bindings, and both
/// layout-node hooks do nothing.
/// </summary>
internal sealed class TagNode : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580679250);
	}
	
	public override void EmitEnd()
	{
		LoadBindings(this);
	}
	
	public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
	{
	}
	
	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
