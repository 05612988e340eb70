/*
 * Sink that logs source ranges, errors with exceptions, single characters, messages and warnings,
 * each with a sender.
 */
using DraneZo;
using System;

interface ILogSink3 {
    void LogRange(object sender, SourceLocation start, SourceLocation end);
    void LogError(object sender, string message, System.Exception exception);
    void LogCharacter(object sender, char character, string message);
    void LogMessage(object sender, string message);
    void LogWarning(object sender, string message);
}
