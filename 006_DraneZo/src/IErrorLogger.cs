/// <summary>
/// Logging sink whose every call takes a sender: transitions between two SymbolInfo values,
/// failures with an exception, character messages, info text and trace text.
/// </summary>
internal interface IErrorLogger {
    void LogEntry(object sender, SymbolInfo from, SymbolInfo to);
    void LogFailure(object sender, string message, System.Exception exception);
    void LogChar(object sender, char character, string message);
    void LogInfo(object sender, string message);
    void LogTrace(object sender, string message);
}
