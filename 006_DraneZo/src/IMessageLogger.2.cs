/// <summary>
/// Logging sink that accepts a single message string.
/// </summary>
internal interface IMessageLogger
{
    void Log(string message);
}
