/*
 * Reads a Stream into a single qos result.
 */
using System.IO;

internal interface IStreamReader
{
    qos ReadStream(Stream stream);
}
