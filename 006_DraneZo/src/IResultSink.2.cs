/// <summary>
/// Receives results in a single call.
/// </summary>
internal interface IResultSink
{
    void Accept(pev results);
}
