/// <summary>
/// Two-callback sink: one for fav events, one for hqk changes.
/// </summary>
internal interface IEventSink3
{
    void OnEvent(fav e);
    void OnChange(hqk change);
}
