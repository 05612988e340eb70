/// <summary>
/// Returns the four float components of a color: cyan, magenta, yellow and black.
/// </summary>
internal interface IColorComponents
{
	float GetCyan();

	float GetMagenta();

	float GetYellow();

	float GetBlack();
}
