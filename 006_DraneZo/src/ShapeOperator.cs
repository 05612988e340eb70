/*
 * A parameterless graphics operator. Accept makes the context's image, which must be a
 * ChunkAssembler, run ParseEntry, and WriteTo emits only the code 81, which GetKey renders as hex.
 */
using System;

internal sealed class ShapeOperator : GraphicsObjectBase
{
    public override void Accept(IGraphicsContext3 req)
    {
        var ops = req;
        ((ChunkAssembler)ops.GetImage()).ParseEntry();
    }

    public override String GetKey()
    {
        return ToHexString(81);
    }

    public override void WriteTo(CompactBinaryWriter list)
    {
        var arr = list;
        arr.WriteByte(81);
    }

    protected internal override void ApplyAttribute(NodeBinding2 lst)
    {
    }
}
