/// <summary>
/// Receives a FontNameParser and handles it.
/// </summary>
internal interface IEventSink4
{
    void Handle(FontNameParser parser);
}
