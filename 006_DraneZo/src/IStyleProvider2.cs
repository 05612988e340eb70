/// <summary>
/// Contract with one method that returns style info.
/// </summary>
internal interface IStyleProvider2
{
	StyleInfo GetStyle();
}
