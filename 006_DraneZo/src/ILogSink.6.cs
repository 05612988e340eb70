using System;

internal interface ILogSink : IErrorSink
{
    void OnStateChanged(object sender, ParserState oldState, ParserState newState);
    /// <summary>
    /// Errors carry a message and an exception, while warnings and info carry only a message.
    /// </summary>
    void OnError(object sender, string message, Exception exception);
    void OnCharacter(object sender, char character, string context);
    void OnWarning(object sender, string message);
    void OnInfo(object sender, string message);
}
