/// <summary>
/// Accepts one message string at a time.
/// </summary>
internal interface IMessageWriter
{
    void Write(string message);
}
