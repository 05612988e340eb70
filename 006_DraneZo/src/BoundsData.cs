/// <summary>
/// Width and Height are separate fields, and nothing here keeps them consistent with the four
/// edges.
/// </summary>
internal sealed class BoundsData
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int Width;

	public int Height;
}
