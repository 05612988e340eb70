/*
 * Opens a Stream for a path and reports whether it is available.
 */
using System.IO;

internal interface IStreamProvider
{
    Stream Open(string path);

    bool IsAvailable();
}
