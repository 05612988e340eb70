/// <summary>
/// Minimal log sink that takes one string line at a time.
/// </summary>
internal interface ILogWriter
{
    void WriteLine(string str);
}
