/// <summary>
/// Browser API member tagged onLine that exposes a read-only boolean.
/// </summary>
[BrowserApi]
internal interface INavigator2
{
    [Tag("onLine")]
    bool OnLine2 { get; }
}
