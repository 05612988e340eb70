/*
 * A graphics command holding an optional page-angle binding. When applied, it adds the angle to
 * the current row's rotation. When serialized, it writes the binding and then the command byte
 * 118, the same value GetKey formats as hex.
 */
#nullable enable

internal sealed class RotationEntry : GraphicsObjectBase
{
	private NodeBinding2 pageAngle;

	public override void Accept(IGraphicsContext3 context)
	{
		ITableModel table = (ITableModel)context;
		// Without a binding nothing changes. Otherwise the rotation accumulates without wrapping;
		// for example, 270 plus 180 gives 450.
		if (pageAngle != null)
		{
			int angle = GraphicsObjectBase.GetIntScalar(pageAngle);
			int rotation = table.CurrentRow().GetState().GetRotation() + angle;
			table.CurrentRow().GetState().SetRotation(rotation);
			table.SetAutoClose(true);
		}
	}

	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(118);
	}

	public override void Write(CompactBinaryWriter writer)
	{
		GraphicsObjectBase.WriteAttribute(pageAngle, writer);
		writer.WriteByte(118);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
		// Other bindings are ignored, and a later page-angle binding replaces an earlier one.
		if (binding.GetLink() == PclParameter.PageAngle)
		{
			pageAngle = binding;
		}
	}

	public NodeBinding2 GetPageAngle()
	{
		RotationEntry entry = this;
		
		NodeBinding2 result = entry.pageAngle;
		return result;
	}

	public void SetPageAngle(NodeBinding2 binding)
	{
		pageAngle = binding;
	}
}
