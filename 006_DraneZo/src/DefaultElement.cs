/*
 * Report element that stores the node passed to __n50b323796cabb963a867b9cc as Painter, loads its
 * own bindings on EmitEnd, and does nothing on EmitBegin.
 */
#pragma warning disable 0108, 1591, 19
internal sealed class DefaultElement : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580656496);
    }

	public override void EmitEnd()
	{
        this.LoadBindings(this);
	}

    public override void __n50b323796cabb963a867b9cc(LayoutNode6 coords)
    {
		this.Painter = coords;
	}

	public override void EmitBegin(LayoutNode6 coords)
	{
	}
}
