/// <summary>
/// Holds one IInitializable2 marker that callers can read or replace.
/// </summary>
internal interface IMarkerHost
{
    IInitializable2 GetMarker();
    void SetMarker(IInitializable2 marker);
}
