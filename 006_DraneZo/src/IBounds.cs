/// <summary>
/// Reports integer minimum and maximum coordinates on the X and Y axes.
/// </summary>
internal interface IBounds
{
	int GetMinX();

	int GetMinY();

	int GetMaxX();

	int GetMaxY();
}
