/// <summary>
/// Session calls for begin, end, flush and reset, all without arguments.
/// </summary>
internal interface IWriteSession
{
    void Begin();
    void End();
    void Flush();
    void Reset();
}
