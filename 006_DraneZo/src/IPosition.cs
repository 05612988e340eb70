/// <summary>
/// Reports a point's X and Y coordinates as floats.
/// </summary>
internal interface IPosition
{
	float GetX();

	float GetY();
}
