/// <summary>
/// Graphics object with opcode 134 that takes no attributes; accepting it clears the context's
/// canvas, and it serializes as that one byte.
/// </summary>
internal sealed class FlushFilter : GraphicsObjectBase
{
	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
	}

	public override void Accept(IGraphicsContext3 context)
	{
		((IGraphicsCanvas) context.GetCanvas()).Clear();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return ToHexString(134);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		writer.WriteByte(134);
	}
}
