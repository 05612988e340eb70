/// <summary>
/// Reports a format and a float resolution, and opens streams by string name.
/// </summary>
internal interface IStreamProvider
{
	fmp GetFormat();

	float GetResolution();

	System.IO.Stream OpenStream(string p0);
}
