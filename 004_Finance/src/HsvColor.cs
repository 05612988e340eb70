/// <summary>
/// Holds one hue, saturation and brightness triple. Hue is clamped to 0..360 and saturation and
/// brightness to 0..1, both in the constructor and in each setter. The parameterless constructor
/// and Origin set all three to zero.
/// </summary>
internal sealed class HsvColor
{
	private double hue;
	private double saturation;
	private double brightness;

	internal HsvColor()
	{
		this.hue = 0;
		this.saturation = 0;
		this.brightness = 0;
	}

    internal HsvColor(double hue, double saturation, double brightness)
	{
		// Out-of-range values snap to the nearest bound: hue 400 becomes 360, and saturation -0.2
		// becomes 0. NaN fails both comparisons and is stored unchanged.
		this.hue = hue > 360 ? 360 : hue < 0 ? 0 : hue;
		this.saturation = saturation > 1 ? 1 : saturation < 0 ? 0 : saturation;
		this.brightness = brightness > 1 ? 1 : brightness < 0 ? 0 : brightness;
    }

    public static readonly HsvColor Origin = new HsvColor();
    
	internal double GetHue()
	{
		return this.hue;
	}

	internal void SetHue(double value)
	{
		this.hue = value > 360 ? 360 : value < 0 ? 0 : value;
	}
	
	internal double GetSaturation()
	{
		return this.saturation;
	}

	internal void SetSaturation(double value)
	{
		this.saturation = value > 1 ? 1 : value < 0 ? 0 : value;
	}
	
	internal double GetBrightness()
	{
		return this.brightness;
	}

	internal void SetBrightness(double value)
	{
		this.brightness = value > 1 ? 1 : value < 0 ? 0 : value;
	}
	
	public override int GetHashCode()
	{
		return this.GetHue().GetHashCode() ^ this.GetSaturation().GetHashCode() ^ this.GetBrightness().GetHashCode();
	}
}
