/*
 * Supplies a width and a height as floats.
 */
#pragma warning disable CS1591
internal interface IDimensions
{
	float GetWidth();

	float GetHeight();
}
#pragma warning restore CS1591
