/// <summary>
/// Extends IBoundsBase with setters for two corner coordinates, or a horizontal start and end at
/// one y.
/// </summary>
internal interface IBoundsAdjustable : IBoundsBase
{
	void SetBounds(int x_, int y_, int x2, int y2);
	void SetHorizontalBounds(int begx, int endx, int y_);
}
