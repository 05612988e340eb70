/// <summary>
/// Mutable red, green and blue components held as plain int fields.
/// </summary>
internal sealed class RgbValue
{
	internal int Red;

	internal int Green;

	internal int Blue;
}
