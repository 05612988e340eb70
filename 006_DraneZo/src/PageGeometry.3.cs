/// <summary>
/// Mutable integer page box: four edges, width, height and X and Y offsets, all public fields.
/// </summary>
internal sealed class PageGeometry
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public int Width;
	public int Height;
	public int OffsetX;
	public int OffsetY;
}
