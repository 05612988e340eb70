/// <summary>
/// Integer rectangle stored as minimum and maximum X and Y coordinates rather than as width and
/// height.
/// </summary>
internal struct RectInts
{
	public int MinX;

	public int MinY;

	public int MaxX;

	public int MaxY;
}
