/// <summary>
/// Sealed, mutable holder of eight int values: four edges and four padding edges.
/// </summary>
internal sealed class Insets
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int PaddingLeft;

	public int PaddingTop;

	public int PaddingRight;

	public int PaddingBottom;
}
