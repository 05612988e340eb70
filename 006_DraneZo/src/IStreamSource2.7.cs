/*
 * Stream source that exposes source info, an opened Stream, an int length and whether seeking is
 * possible.
 */
using System.IO;

internal interface IStreamSource2
{
    SourceInfo GetSource();

    Stream OpenStream();

    int GetLength();

    bool CanSeek();
}
