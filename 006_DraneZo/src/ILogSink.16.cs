/*
 * Logging sink that receives the sender with every entry: value changes as old and new pairs,
 * errors with their exceptions, symbols, info messages and warnings.
 */
using System;

internal interface ILogSink : ras
{
    void LogChange(object sender, nid oldValue, nid newValue);
    void LogError(object sender, string message, Exception exception);
    void LogSymbol(object sender, char symbol, string message);
    void LogInfo(object sender, string message);
    void LogWarning(object sender, string message);
}
