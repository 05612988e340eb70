/// <summary>
/// Yields a PageData value through one parameterless call.
/// </summary>
internal interface IPageSource
{
    PageData GetPageData();
}
