/// <summary>
/// Graphics object whose key and serialized form both come from the byte value 116; Accept casts
/// the context to ITableModel, completes its current row, then enables auto-close.
/// </summary>
internal sealed class ElementRenderer5 : GraphicsObjectBase
{
    public override void Accept(IGraphicsContext3 a)
    {
        ((ITableModel)a).CurrentRow().Complete();
        a.SetAutoClose(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return ToHexString(116);
    }

    public override void Serialize(CompactBinaryWriter a)
    {
        a.WriteByte(116);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
    }
}
