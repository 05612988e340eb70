/// <summary>
/// Holds an integer DPI value with a getter and a setter.
/// </summary>
internal interface IRenderable
{
	int GetDpi();

	void SetDpi(int dpi);
}
