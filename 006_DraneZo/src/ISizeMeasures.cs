/// <summary>
/// Reports three integer dimensions: width, height and depth.
/// </summary>
internal interface ISizeMeasures
{
	int GetWidth();

	int GetHeight();

	int GetDepth();
}
