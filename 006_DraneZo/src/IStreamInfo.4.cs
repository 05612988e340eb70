/*
 * Reports whether a stream can be read, written or sought and whether it is open, and gives its
 * name, tag and stream.
 */
using System.IO;

internal interface IStreamInfo
{
    bool IsReadable();

    bool IsWritable();

    bool IsSeekable();

    bool IsOpen();

    object GetTag();

    string GetName();

    Stream GetStream();
}
