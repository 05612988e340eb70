/// <summary>
/// An RGB color whose three float components must each lie between 0 and 1 inclusive; Format
/// delegates to ImageTools.
/// </summary>
internal sealed class UnitColor
{
	private float red;

	private float green;

	private float blue;

	public UnitColor(float red, float green, float blue)
	{
		Validate(red);
		Validate(green);
		Validate(blue);
		this.red = red;
		this.green = green;
		this.blue = blue;
	}

	private static void Validate(float value)
	{
		// Bounds are inclusive: 0 and 1 pass, while -0.1 or 1.5 throw with the value appended. NaN
		// compares false both ways and is accepted.
		if (value < 0f || value > 1f)
		{
			throw new global::System.ArgumentException(StringDecoder2.GetString(1580710728) + value);
		}
	}

	public float GetBlue()
	{
		return this.blue;
	}

	public float GetGreen()
	{
		return this.green;
	}

	public float GetRed()
	{
		return this.red;
	}

	public string Format()
	{
		return ImageTools.ComputeColorHash(this);
	}
}
