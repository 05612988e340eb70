/// <summary>
/// Receives text messages one string at a time.
/// </summary>
internal interface IMessageSink
{
    void Write(string p0);
}
