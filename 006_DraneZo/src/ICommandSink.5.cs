/// <summary>
/// Five parameterless void commands: Begin, Flush, Reset, Commit and Close.
/// </summary>
internal interface ICommandSink
{
    void Begin();
    void Flush();
    void Reset();
    void Commit();
    void Close();
}
