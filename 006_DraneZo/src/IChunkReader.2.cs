/*
 * Reads from a Stream, given an integer count, and returns a List of RecordItem.
 */
using System.Collections.Generic;
using System.IO;

internal interface IChunkReader
{
	List<RecordItem> ReadChunks(Stream stream, int count);
}
