/// <summary>
/// Two entry points that each take a URL string: Navigate and OpenLink.
/// </summary>
internal interface ILinkNavigator
{
    void Navigate(string url);
    void OpenLink(string url);
}
