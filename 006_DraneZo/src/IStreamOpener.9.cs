/*
 * An aaiv that opens a stream for a path and closes a given stream.
 */
using System.IO;

internal interface IStreamOpener : aaiv
{
    Stream OpenStream(string path);
    void CloseStream(Stream stream);
}
