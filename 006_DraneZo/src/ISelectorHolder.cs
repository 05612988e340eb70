/// <summary>
/// Extends IIndexHolder with access to a selector held as an IPageSource.
/// </summary>
internal interface ISelectorHolder : IIndexHolder
{
    IPageSource GetSelector();
}
