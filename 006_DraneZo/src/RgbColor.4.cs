/// <summary>
/// Mutable red, green and blue components as plain ints with no range enforced.
/// </summary>
internal sealed class RgbColor
{
	internal int Red;
	internal int Green;
	internal int Blue;
}
