/// <summary>
/// Logging sink with two levels: informational messages and warnings.
/// </summary>
interface ILogSink
{
    void Info(string message);
    void Warn(string message);
}
