/// <summary>
/// Sealed reference type holding mutable float X, Y, width and height fields.
/// </summary>
internal sealed class FloatRect
{
	internal float X;

	internal float Y;

	internal float Width;

	internal float Height;
}
