/// <summary>
/// Log of messages tagged with a source object, written inline or as lines with optional detail,
/// which reports length and value, resets whole or to a position, and has Begin and End calls.
/// </summary>
internal interface IObjectLog
{
    long GetLength();
    object GetValue();
    void Reset();
    void Reset(int position);
    void Begin();
    void End();
    void Write(object source, string message);
    void Write(object source, string message, string detail);
    void WriteLine(object source, string message);
    void WriteLine(object source, string message, string detail);
}
