/// <summary>
/// Report element carrying public offset, opacity, flag, start and length fields; SetPainter stores
/// the given node as Painter, EmitBegin does nothing, and EmitEnd loads bindings for this element.
/// </summary>
internal sealed class ContentNode : ReportElement
{
    public float offsetX;
    public float offsetY;
    public float opacity;
    public ReadFlags flags;
    public int startIndex;
    public int length;

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580655807);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 node)
    {
        Painter = node;
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
