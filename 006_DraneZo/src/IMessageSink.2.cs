/*
 * Accepts text messages, written either as they are or as a line.
 */
using System;

internal interface IMessageSink
{
    void Write(String message);

    void WriteLine(String message);
}
