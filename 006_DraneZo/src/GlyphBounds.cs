/// <summary>
/// A mutable value type with four int edges. A default instance has every edge at zero.
/// </summary>
internal struct GlyphBounds
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;
}
