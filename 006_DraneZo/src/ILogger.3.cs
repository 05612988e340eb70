/// <summary>
/// Logger contract with switches for enabling, level, prefix and buffering, messages tagged by
/// category, and Flush and Close.
/// </summary>
internal interface ILogger
{
    void SetEnabled(bool enabled);
    void Log(string category, string message);
    void SetLevel(int level);
    void SetPrefix(string prefix);
    void Flush();
    void SetIsBuffered(bool buffered);
    void Close();
}
