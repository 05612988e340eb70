/// <summary>
/// Obsolete-marked contract with a single read-only DOM onLine boolean property.
/// </summary>
[ObsoleteMarker]
interface IOnlineStatus
{
    [DomName("onLine")]
    bool OnLine { get; }
}
