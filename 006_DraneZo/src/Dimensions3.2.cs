/// <summary>
/// Mutable triple of int width, height and depth, each zero until set.
/// </summary>
internal sealed class Dimensions3
{
	internal int Width;

	internal int Height;

	internal int Depth;
}
