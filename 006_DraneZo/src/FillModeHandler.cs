/// <summary>
/// Keeps the fill-mode binding picked out by ApplyAttribute and, when visited, sets the current
/// row's clip mode from it. GetKey and Write share the code 110, and Write emits it after the
/// attribute.
/// </summary>
internal sealed class FillModeHandler : GraphicsObjectBase
{
	private NodeBinding2 fillTarget;

	public override void Accept(IGraphicsContext3 visitor)
	{
		ITableModel model = (ITableModel)visitor;
		if (fillTarget != null)
		{
			// A scalar of 1 selects NonZero and any other value selects EvenOdd; with no binding
			// the clip mode is left unchanged.
			if (GetIntScalar(fillTarget) == 1)
			{
				model.CurrentRow().SetClipMode(ClipMode.NonZero);
				return;
			}
			model.CurrentRow().SetClipMode(ClipMode.EvenOdd);
		}
	}

	public override string GetKey()
	{
		return ToHexString(110);
	}

	public override void Write(CompactBinaryWriter filter)
	{
		WriteAttribute(fillTarget, filter);
		filter.WriteByte(110);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
		if (binding.GetLink() == PclParameter.FillMode)
		{
			fillTarget = binding;
		}
	}

	public NodeBinding2 GetFillTarget()
	{
		return fillTarget;
	}

	public void SetFillTarget(NodeBinding2 binding)
	{
		fillTarget = binding;
	}
}
