/// <summary>
/// Replaces the second component with the opacity scaled to 0–255 and rounded, so 0.5 gives 128,
/// and keeps the others.
/// </summary>
internal sealed class OpacityFilter : ColorFilterBase
{
	public override ColorValue6 Transform(ColorValue6 color)
	{
		int arg = color.GetComponent0();
		double value = 255.0;
		int alpha = (int)System.Math.Round(value * GetParameters().GetOpacity());
		return new ColorValue6(arg, alpha, color.GetComponent2(), color.GetComponent3());
	}

	protected override ColorFilterBase Clone()
	{
		return new OpacityFilter();
	}
}
