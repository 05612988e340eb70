/// <summary>
/// Sealed, mutable holder of eight int values, with the same field set as Insets.
/// </summary>
internal sealed class Padding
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
