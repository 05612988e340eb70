/// <summary>
/// Draws bounds for the context's Annotation4 label at its point, sized by its X and Y offsets and
/// filled in Filled mode.
/// </summary>
internal sealed class BoundsDrawer : GuardedOperation
{
	protected override void Execute()
	{
		Annotation4 annotation = GetContext() as Annotation4;
		GetState().DrawBounds(annotation.GetLabel(), annotation.GetPoint(), new System.Drawing.SizeF((float)annotation.GetOffsetX(), (float)annotation.GetOffsetY()), annotation.GetMode() == Primitive.DrawMode.Filled);
	}
}
