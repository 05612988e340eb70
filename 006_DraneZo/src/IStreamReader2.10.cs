/*
 * Tries to read a given length from a Stream and reports success as a bool.
 */
using System.IO;

internal interface IStreamReader2
{
    bool TryRead(int length, Stream stream);
}
