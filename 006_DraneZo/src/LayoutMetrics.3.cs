/// <summary>
/// Mutable set of eight integer layout fields (edges, size, spacing and padding), each zero until
/// assigned.
/// </summary>
internal sealed class LayoutMetrics
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int Width;

	public int Height;

	public int Spacing;

	public int Padding;
}
