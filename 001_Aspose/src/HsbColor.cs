/// <summary>
/// Stores a hue, saturation and brightness triple and clamps each component on every write. Hue is
/// held to 0 to 360, and saturation and brightness to 0 to 1, in both the three-argument
/// constructor and the setters, so 400 becomes 360 and -0.2 becomes 0. The parameterless
/// constructor and the shared Empty instance start with all three components at zero. The hash
/// combines the three components' own hashes by XOR.
/// </summary>
internal sealed class HsbColor
{
	private double hue;

	private double saturation;

	private double brightness;

	public static readonly HsbColor Empty = new HsbColor();

	internal HsbColor()
	{
		hue = 0.0;
		saturation = 0.0;
		brightness = 0.0;
	}

	internal HsbColor(double hueValue, double saturationValue, double brightnessValue)
	{
		hue = ((hueValue > 360.0) ? 360.0 : ((hueValue < 0.0) ? 0.0 : hueValue));
		saturation = ((saturationValue > 1.0) ? 1.0 : ((saturationValue < 0.0) ? 0.0 : saturationValue));
		brightness = ((brightnessValue > 1.0) ? 1.0 : ((brightnessValue < 0.0) ? 0.0 : brightnessValue));
	}

	internal double GetHue()
	{
		return hue;
	}

	internal void SetHue(double value)
	{
		hue = ((value > 360.0) ? 360.0 : ((value < 0.0) ? 0.0 : value));
	}

	internal double GetSaturation()
	{
		return saturation;
	}

	internal void SetSaturation(double value)
	{
		saturation = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
	}

	internal double GetBrightness()
	{
		return brightness;
	}

	internal void SetBrightness(double value)
	{
		brightness = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
	}

	public override int GetHashCode()
	{
		return GetHue().GetHashCode() ^ GetSaturation().GetHashCode() ^ GetBrightness().GetHashCode();
	}
}
