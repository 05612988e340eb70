/*
 * Stream source with checks for read, write and seek support and readiness, plus a value, a name
 * and a way to open a Stream.
 */
using System.IO;
internal interface IStreamSource2
{
    bool CanRead();
    bool CanWrite();
    bool CanSeek();
    bool IsReady();
    object GetValue();
    string GetName();
    Stream OpenStream();
}
