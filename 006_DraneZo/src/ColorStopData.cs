/// <summary>
/// Plain holder. Fields are public and mutable, and the constructor stores its arguments unchanged.
/// </summary>
internal sealed class ColorStopData
{
	public int Kind;

	public double Ratio;

	public Glyph Target;

	public int Flags;

	public ColorStopData(int kind, double ratio, Glyph target, int flags)
	{
		Kind = kind;
		Ratio = ratio;
		Target = target;
		Flags = flags;
	}
}
