/// <summary>
/// Trace sink with start, stop and flush control, a timestamp, captured data, and Write and
/// WriteLine overloads that take a value, a category and an optional message.
/// </summary>
internal interface ITraceSink
{
    long GetTimestamp();
    object GetData();
    void Start();
    void Start(int capacity);
    void Stop();
    void Flush();
    void Write(object value, string category);
    void Write(object value, string category, string message);
    void WriteLine(object value, string category);
    void WriteLine(object value, string category, string message);
}
