/// <summary>
/// Report element that loads its bindings when it ends.
/// </summary>
internal sealed class DisplayNamedItem : ReportElement
{
    /// <summary>
    /// Gets the element name.
    /// </summary>
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580656129);
    }

    /// <summary>
    /// Bindings are loaded when the element ends and not at its beginning.
    /// </summary>
    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    /// <summary>
    /// Does nothing for this element.
    /// </summary>
    public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
