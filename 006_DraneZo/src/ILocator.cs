/// <summary>
/// Reports a LocatorBounds value, a name string and a readiness flag.
/// </summary>
internal interface ILocator
{
    LocatorBounds GetBounds();
    string GetName();
    bool IsReady();
}
