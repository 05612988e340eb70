/*
 * A logging sink that writes a message, an exception or both, plus a Flush that also takes a
 * message.
 */
using System;

internal interface ILogWriter
{
    void Write(string message);
    void Write(string message, Exception exception);
    void Write(Exception exception);
    void Flush(string message);
}
