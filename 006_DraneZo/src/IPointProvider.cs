/// <summary>
/// Exposes position and size as four doubles: X, Y, width and height.
/// </summary>
internal interface IPointProvider
{
	double GetX();

	double GetY();

	double GetWidth();

	double GetHeight();
}
