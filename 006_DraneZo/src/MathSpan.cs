internal sealed partial class MathSpan : ColorFilterBase
{
	public MathSpan(Dimension amount)
	{
		SetDimension(amount);
	}

	/// <summary>
	/// Alpha passes through unchanged; only red, green and blue are adjusted.
	/// </summary>
	public override ColorValue6 Transform(ColorValue6 color)
	{
		int red = Adjust(color.GetRed());
		int green = Adjust(color.GetGreen());
		int blue = Adjust(color.GetBlue());
		return new ColorValue6(color.GetAlpha(), red, green, blue);
	}

	private int Adjust(int channel)
	{
		double linear = GammaConverter.ByteToLinear(channel);
		double amount = GetDimension().GetValue();
		// A positive amount blends the linear value toward 1, so 0.5 turns 0.2 into 0.6. A
		// negative amount scales it toward 0, so −0.5 turns 0.2 into 0.1.
		if (amount > 0d)
		{
			linear = linear * amount + (1d - amount);
		}
		else
		{
			linear *= 1d + amount;
		}
		return GammaConverter.LinearToByte(linear);
	}

	protected override ColorFilterBase Clone()
	{
		return new MathSpan();
	}
}
