/*
 * Writes the chunk at an index to a stream and reports success.
 */
using System.IO;

internal interface IChunkWriter
{
    bool WriteChunk(int index, Stream stream);
}
