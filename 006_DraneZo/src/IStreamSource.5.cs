/*
 * Provides a stream and lets callers set an int position together with a flag.
 */
using System.IO;

internal interface IStreamSource
{
    Stream GetStream();

    void SetPosition(int position, bool flag);
}
