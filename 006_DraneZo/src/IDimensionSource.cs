/// <summary>
/// Contract that exposes an integer width, height and depth.
/// </summary>
internal interface IDimensionSource
{
	int GetWidth();

	int GetHeight();

	int GetDepth();
}
