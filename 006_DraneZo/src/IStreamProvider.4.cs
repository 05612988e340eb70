/*
 * Gets and sets a System.IO.Stream.
 */
using System.IO;

internal interface IStreamProvider
{
    Stream GetStream();
    void SetStream(Stream stream);
}
