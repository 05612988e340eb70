/// <summary>
/// Graphics object that clears the rows of the table model it is applied to.
/// </summary>
internal sealed class ScriptVisitor : GraphicsObjectBase
{
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }

    public override void Accept(IGraphicsContext3 context)
    {
        ((ITableModel)context).ClearRows();
    }

    /// <summary>
    /// The key and the serialized form both use the byte 97. They must stay the same.
    /// </summary>
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(97);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        writer.WriteByte(97);
    }
}
