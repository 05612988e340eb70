/// <summary>
/// Reports an integer width and height.
/// </summary>
internal interface IDimensions
{
	int GetWidth();

	int GetHeight();
}
