/// <summary>
/// Host that adds Tag handlers and recorders, removes handlers by Sheet, and flushes.
/// </summary>
internal interface IEventHost : IHost
{
    void AddHandler(Tag tag);
    void AddRecorder(Recorder recorder);
    void RemoveHandler(Sheet sheet);
    void Flush();
}
