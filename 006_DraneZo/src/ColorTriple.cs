/*
 * Holds one color as three mutable int channels: red, green and blue.
 */
#pragma warning disable CS1591
internal sealed class ColorTriple
{
	internal int Red;

	internal int Green;

	internal int Blue;
}
#pragma warning restore CS1591
