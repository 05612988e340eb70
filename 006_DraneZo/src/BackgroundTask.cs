/// <summary>
/// Report element with a fixed name that loads its bindings when emission ends.
/// </summary>
internal sealed class BackgroundTask : ReportElement
{
	/// <summary>
	/// Gets the element name.
	/// </summary>
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580655641);
	}

	/// <summary>
	/// Loads the bindings of this element.
	/// </summary>
	public override void EmitEnd()
	{
		// Bindings are loaded only when emission ends; the begin and layout steps do nothing.
		LoadBindings(this);
	}

	/// <summary>
	/// Does nothing for this element.
	/// </summary>
	public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
	{
	}

	/// <summary>
	/// Does nothing for this element.
	/// </summary>
	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
