/// <summary>
/// Mutable struct holding four integer edges: left, top, right and bottom.
/// </summary>
internal struct Bounds2
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;
}
