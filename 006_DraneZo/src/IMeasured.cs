/// <summary>
/// Reports an int width and a long height.
/// </summary>
internal interface IMeasured
{
	int GetWidth();

	long GetHeight();
}
