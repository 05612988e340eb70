/*
 * Receives change, error, invalid-character, warning and info notifications, each carrying the
 * sender object.
 */
using System;

internal interface ILogSink2 : qhe
{
    void OnChanged(object sender, dfk oldValue, dfk newValue);

    void OnError(object sender, string message, Exception error);

    void OnInvalidChar(object sender, char character, string context);

    void OnWarning(object sender, string message);

    void OnInfo(object sender, string message);
}
