/*
 * Mutable reference type holding four float edges: left, top, right and bottom.
 */
#pragma warning disable 1591
internal sealed class FloatRect
{
	internal float Left;

	internal float Top;

	internal float Right;

	internal float Bottom;
}
