/*
 * Opens streams by name and closes them when the caller is finished.
 */
using System.IO;

internal interface IStreamProvider3 : aaik
{
    Stream OpenStream(string name);

    void CloseStream(Stream stream);
}
