/*
 * Log sink that writes entries, exceptions, characters, plain messages and warnings, each tagged
 * with the sender object.
 */
using System;
internal interface ILogWriter2 : IAttributeSource {
    void WriteEntry(object sender, std first, std second);
    void WriteException(object sender, string message, Exception exception);
    void WriteChar(object sender, char character, string message);
    void WriteMessage(object sender, string message);
    void WriteWarning(object sender, string message);
}
