/*
 * Supplies a Stream together with an int length and an availability flag.
 */
using System.IO;

internal interface IStreamSource3
{
    Stream GetStream();
    int GetLength();
    bool IsAvailable();
}
