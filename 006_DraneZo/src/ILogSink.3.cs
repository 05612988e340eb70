/*
 * Event sink for change, error-with-exception, character, warning and info notifications, each
 * tagged with its sender object.
 */
using System;

internal interface ILogSink : IEventSink
{
    void OnChanged(object sender, koo oldValue, koo newValue);

    void OnError(object sender, string message, Exception error);

    void OnCharacter(object sender, char character, string context);

    void OnWarning(object sender, string message);

    void OnInfo(object sender, string message);
}
