/// <summary>
/// Exposes a read-only boolean to scripts under the name onLine.
/// </summary>
[Scriptable]
internal interface INavigatorOnLine
{
    [DomName("onLine")]
    bool OnLine { get; }
}
