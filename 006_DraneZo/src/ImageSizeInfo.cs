/// <summary>
/// Width has both a getter and a setter, while Size returns a sur and has no setter.
/// </summary>
internal interface ImageSizeInfo
{
	sur Size();

	int Width();

	void SetWidth(int p0);
}
