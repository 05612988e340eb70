internal sealed partial class ColorAdjuster : TimedState
{
	public ColorAdjuster(ScaledCoordinate amount)
	{
		SetTimestamp(amount);
	}

	public override ColorValue9 Chain(ColorValue9 color)
	{
		int red = Adjust(color.GetRed());
		int green = Adjust(color.GetGreen());
		int blue = Adjust(color.GetBlue());
		// Alpha passes through unchanged.
		return new ColorValue9(color.GetAlpha(), red, green, blue);
	}

	/// <summary>
	/// Works in linear light: a positive amount v mixes the component with 1 by weight v (v 0.5,
	/// linear 0.2 gives 0.6), while zero or negative scales it by 1 + v (v -0.5 gives 0.1).
	/// </summary>
	private int Adjust(int component)
	{
		double linear = SrgbConverter.SrgbToLinear(component);
		double value = GetTimestamp().GetValue();
		linear = ((!(value > 0.0)) ? (linear * (1.0 + value)) : (linear * value + (1.0 - value)));
		return SrgbConverter.LinearToSrgb(linear);
	}

	protected override TimedState Create()
	{
		return new ColorAdjuster();
	}
}
