/// <summary>
/// Builds the translation that moves a marker element's reference point to the origin. The X and Y
/// references are each resolved either as a percentage of the viewBox or as a length converted to
/// pixels. The result is the matrix (1, 0, 0, 1, -refX, -refY).
/// </summary>
internal sealed class ReferencePointTranslator : ILayoutBuilder
{
	public IMatrix BuildLayout(IRenderingSession session, IRenderContext3 context)
	{
		ElementKind47 marker = (ElementKind47)context.GetElement();
		float refX;
		// Unit type 2 is handled as a percentage of the viewBox width, so a value of 50 with a
		// width of 20 gives refX 10, once rounded.
		if (marker.RefX.AnimVal.UnitType == 2)
		{
			refX = NumberRounder.Round(marker.RefX.AnimVal.Value / 100f * marker.ViewBox.AnimVal.Width);
		}
		else
		{
			refX = (float)LengthConverter4.FromLength(marker.RefX.AnimVal).ConvertTo(Unit.Pixel);
		}
		float refY;
		if (marker.RefY.AnimVal.UnitType == 2)
		{
			refY = NumberRounder.Round(marker.RefY.AnimVal.Value / 100f * marker.ViewBox.AnimVal.Height);
		}
		else
		{
			refY = (float)LengthConverter4.FromLength(marker.RefY.AnimVal).ConvertTo(Unit.Pixel);
		}
		return ((IGraphicsBackend)context.GetBorder()).Multiply(1f, 0f, 0f, 1f, -refX, -refY);
	}
}
