/// <summary>
/// A graphics command holding one line-cap binding. ApplyAttribute keeps a binding only when its
/// link is LineCapStyle. Accept maps its integer to a brush and sets it as the shadow of the
/// current row. Serialization writes the binding, then byte 113.
/// </summary>
internal sealed class LineCapCommand : GraphicsObjectBase
{
    public override void Accept(IGraphicsContext3 a)
    {
        if (lineCap != null)
        {
            BrushRef brush = CodeTables.MapToKindB(GraphicsObjectBase.GetIntScalar(lineCap));
            ((ITableModel)(object)a).CurrentRow().SetShadow(brush);
        }
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(113);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter a)
    {
        GraphicsObjectBase.WriteAttribute(lineCap, a);
        a.WriteByte(113);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
        if (a.GetLink() == PclParameter.LineCapStyle)
        {
            lineCap = a;
        }
    }

    public NodeBinding2 GetLineCap()
    {
        return lineCap;
    }

    public void SetLineCap(NodeBinding2 a)
    {
        lineCap = a;
    }

    private NodeBinding2 lineCap;
}
