/*
 * Reads a Stream into a ptl result.
 */
using System.IO;

internal interface IStreamReader
{
    ptl ReadStream(Stream stream);
}
