/*
 * Declares access to a Stream, and a Write taking a count and a flush flag.
 */
using System.IO;

internal interface IStreamSource
{
    Stream GetStream();
    void Write(int count, bool flush);
}
