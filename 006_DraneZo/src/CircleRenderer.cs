/// <summary>
/// Fills and then strokes a square path centered on the context's position, with half-side equal to
/// its weight. For example, position (10,10) with weight 3 gives the rectangle (7,7,6,6). If the
/// context is not a LabelPlacement, the default LabelPlacement value is used.
/// </summary>
internal sealed class CircleRenderer : GuardedOperation
{
	protected override void Execute()
	{
		LabelPlacement radialDeterminedGradientHandle = default(LabelPlacement);
		if (GetContext() is LabelPlacement gradientHandle)
		{
			radialDeterminedGradientHandle = gradientHandle;
		}
		System.Drawing.PointF center = radialDeterminedGradientHandle.GetPosition();
		float brushX = (float)(center.X - radialDeterminedGradientHandle.GetWeight());
		float brushY = (float)(center.Y - radialDeterminedGradientHandle.GetWeight());
		System.Drawing.PointF point = radialDeterminedGradientHandle.GetPosition();
		GraphicsPath2 rect = ShapeGeometry.CreateRectangle(new System.Drawing.RectangleF(brushX, brushY, (float)(2.0* radialDeterminedGradientHandle.GetWeight()), (float)(2.0* radialDeterminedGradientHandle.GetWeight())));
		GetState().FillPath(rect);
		GetState().StrokePath(rect);
	}
}
