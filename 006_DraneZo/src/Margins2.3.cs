/// <summary>
/// Mutable set of four integer edges: left, top, right, bottom.
/// </summary>
internal struct Margins2 {
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
}
