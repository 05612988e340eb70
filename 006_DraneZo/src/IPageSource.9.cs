/// <summary>
/// Looks up a page as an IRegistry keyed by an oak value.
/// </summary>
internal interface IPageSource
{
	IRegistry GetPage(oak key);
}
