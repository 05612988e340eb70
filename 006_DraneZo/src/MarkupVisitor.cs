/// <summary>
/// Ignores attributes, resets the cursor of a context cast to ITableModel on Accept, and gives 87
/// in both GetKey and Serialize.
/// </summary>
internal sealed class MarkupVisitor : GraphicsObjectBase
{
	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
	}

	public override void Accept(IGraphicsContext3 context)
	{
		((ITableModel)context).ResetCursor();
	}

	public override string GetKey()
	{
		return ToHexString(87);
	}

	public override void Serialize(CompactBinaryWriter writer)
	{
		writer.WriteByte(87);
	}
}
