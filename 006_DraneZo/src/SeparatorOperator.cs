/// <summary>
/// Attribute-free operator with opcode 181: it serializes as that one byte, ignores bindings, and
/// on Accept calls a table-model method.
/// </summary>
internal sealed class SeparatorOperator : GraphicsObjectBase
{
	public override void Accept(IGraphicsContext3 context)
	{
		((ITableModel)context).__n05c8e0caab1ccff05464eb6d();
	}

	public override string GetKey()
	{
		return ToHexString(181);
	}

	public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
	{
		writer.WriteByte(181);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
	}
}
