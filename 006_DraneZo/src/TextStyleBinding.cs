/// <summary>
/// A graphics command with opcode 84 and no attributes. Applying it flushes the current frame of
/// the context's image, and its compact form is the opcode byte alone.
/// </summary>
internal sealed class TextStyleBinding : GraphicsObjectBase
{
    public override void Accept(IGraphicsContext3 context)
    {
        ((ChunkAssembler)context.GetImage()).FlushFrame();
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(84);
    }

    public override void WriteCompact(CompactBinaryWriter writer)
    {
        writer.WriteByte(84);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
    }
}
