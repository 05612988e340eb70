/// <summary>
/// Reports width, height, depth and maximum Y as floats.
/// </summary>
internal interface IMeasurable2
{
	float GetWidth();

	float GetHeight();

	float GetDepth();

	float GetMaxY();
}
