/// <summary>
/// Reports a page extent and origin plus visibility and enabled flags, and offers Reset.
/// </summary>
internal interface IPageInfo
{
    PageExtent GetSize();
    PageOrigin GetOrigin();
    bool IsVisible();
    bool IsEnabled();
    void Reset();
}
