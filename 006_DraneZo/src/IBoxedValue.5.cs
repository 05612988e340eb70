/// <summary>
/// A writer-like contract: a count, a payload object, Begin, Flush and End calls, and Write or
/// Append of named values with an optional format.
/// </summary>
internal interface IBoxedValue
{
    long GetCount();
    object GetPayload();
    void Begin();
    void Begin(int level);
    void Flush();
    void End();
    void Write(object value, string name);
    void Write(object value, string name, string format);
    void Append(object value, string name);
    void Append(object value, string name, string format);
}
