/// <summary>
/// Eight integer fields: four edge positions and four padding amounts, with no derived totals.
/// </summary>
internal sealed class BoxMetrics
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
