/*
 * Reports a stream's readable, writable, seekable and open states, along with its name, a state
 * object and the stream itself.
 */
using System.IO;

internal interface IStreamSource2
{
    bool IsReadable();

    bool IsWritable();

    bool IsSeekable();

    bool IsOpen();

    object GetState();

    string GetName();

    Stream GetStream();
}
