/// <summary>
/// Holds one float that Parse reads from a wrapped string, Write emits only within a range, and
/// ToString formats into a looked-up template.
/// </summary>
internal sealed class FloatValue : ValueBase3
{
	private float number;
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return StringTable5.Lookup(-844198476);
	}
	public float Value()
	{
		return number;
	}
	public void SetValue(float value)
	{
		number = value;
	}
	public override int Parse(string str)
	{
		// Skips two leading characters and one trailing character: a 7-character input parses the
		// 4 characters from index 2. Inputs under three characters make Substring throw.
		string s = str.Substring(2, str.Length - 1 - 2);
		number = float.Parse(s, ValueBase3.InvariantFormat);
		return 0;
	}
	public override void Write(RenderContext2 builder)
	{
		// Values below 0 or above 32767 are silently not written.
		if (number >= 0 && number <= 32767)
		{
			builder.GetWriter().WriteFloat(number);
		}
	}
	public override string ToString()
	{
		string values = FormatNumber(number, ValueBase3.NumberFormat);
		return ValueBase3.Prefix + StringTable5.Lookup(-844198470).Replace(StringTable5.Lookup(-844751025), values);
	}
}
