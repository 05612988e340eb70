/*
 * Exposes an IReader, a Stream, an int length and an open check.
 */
using System.IO;

internal interface IStreamSource3
{
    IReader GetReader();

    Stream GetStream();

    int GetLength();

    bool IsOpen();
}
