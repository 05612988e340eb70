/*
 * Gets or replaces the single stream held by an implementer.
 */
using System.IO;

internal interface IStreamHolder
{
    Stream GetStream();
    void SetStream(Stream stream);
}
