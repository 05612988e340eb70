/// <summary>
/// Holds one binding for a line join style. ApplyAttribute stores a binding only when its link is
/// the line join style parameter. Accept reads that binding as an integer, maps it through
/// CharacterTables.FromIndex and sets the result on the context's current row, and does nothing
/// while the binding is null. WriteTo writes the attribute followed by the byte 114, the same code
/// that GetKey returns as hex.
/// </summary>
internal sealed class LineJoinAttribute : GraphicsObjectBase
{
    private NodeBinding2 lineJoin;
    public override void
    Accept(IGraphicsContext3
                                    context)
    {
        if (lineJoin != null)
        {
            CodeIndex index =
                CharacterTables.FromIndex(
                    GraphicsObjectBase.GetIntScalar(
                        lineJoin));
            ((ITableModel)context).CurrentRow().SetLineJoin(index);
        }
    }

    public override
        string
        GetKey()
    {
        return GraphicsObjectBase.ToHexString(
            114);
    }

    public override void
    WriteTo(CompactBinaryWriter
                                    writer)
    {
        GraphicsObjectBase.WriteAttribute(
            lineJoin,
            writer);
        writer.WriteByte(114);
    }

    protected internal override
    void
    ApplyAttribute(NodeBinding2
                                    binding)
    {
        if (binding.GetLink() ==
            PclParameter.LineJoinStyle
        )
        {
            lineJoin = binding;
        }
    }

    public NodeBinding2 GetLineJoin()
    {
        return
            lineJoin;
    }

    public void
    SetLineJoin(NodeBinding2 binding)
    {
        lineJoin = binding;
    }
}
