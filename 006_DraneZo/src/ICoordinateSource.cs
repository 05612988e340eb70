/// <summary>
/// Supplies three integer coordinates, x, y and z, through separate getters.
/// </summary>
internal interface ICoordinateSource
{
	int GetX();

	int GetY();

	int GetZ();
}
