/// <summary>
/// Provides a NameSet through one parameterless getter.
/// </summary>
internal interface IPageSource
{
	NameSet GetPage();
}
