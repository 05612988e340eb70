/*
 * Stream handle that reports whether it can read, write and seek and whether it is ready. It also
 * gives a value and a name, and opens a Stream.
 */
using System.IO;
internal interface IStreamHandle
{
    bool CanRead();
    bool CanWrite();
    bool CanSeek();
    bool IsReady();
    object GetValue();
    string GetName();
    Stream OpenStream();
}
