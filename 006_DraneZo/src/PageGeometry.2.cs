/// <summary>
/// Ten public int fields for edges, size and margins. Nothing in the class keeps Width equal to
/// Right minus Left.
/// </summary>
internal sealed class PageGeometry
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int Width;

	public int Height;

	public int MarginLeft;

	public int MarginTop;

	public int MarginRight;

	public int MarginBottom;
}
