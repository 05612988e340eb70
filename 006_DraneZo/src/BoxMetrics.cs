/// <summary>
/// Mutable integer box geometry: four edges, width, height, depth and margin, with no checks.
/// </summary>
internal sealed class BoxMetrics

{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int Width;

	public int Height;

	public int Depth;

	public int Margin;

}
