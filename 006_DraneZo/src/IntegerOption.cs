/// <summary>
/// An integer option parsed from a command string. It is applied to a render context by setting the
/// current font's alternate size, scaled by the settings' scale.
/// </summary>
internal sealed class IntegerOption : ValueBase3
{
	private int number;

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844200073);
	}

	public int GetNumber()
	{
		return number;
	}

	public void SetNumber(int value)
	{
		number = value;
	}

	public override int ParseValue(string cmd)
	{
		// Skips the first two characters and the last one, then parses the rest. For a
		// six-character command it reads characters 2 to 4, and it throws if that slice is not an
		// integer.
		number = int.Parse(cmd.Substring(2, cmd.Length - 1 - 2));
		return 0;
	}

	public override void Apply(RenderContext2 calcContext)
	{
		// Values outside 0 to 32767 leave the font unchanged.
		if ((float)number >= 0f && (float)number <= 32767f)
		{
			calcContext.GetCurrentFont().SetAltSize(LayoutMath.ComputeRatioScale((float)number, (int)calcContext.GetSettings().GetScale()));
		}
	}

	public override string ToString()
	{
		return ValueBase3.BaseName + StringTable5.Lookup(-844200067).Replace(StringTable5.Lookup(-844751025), number.ToString());
	}
}
