/// <summary>
/// Reads kgc chunks from a stream for a given count and returns them as a list.
/// </summary>
internal interface IChunkReader {
    System.Collections.Generic.List<kgc> ReadChunks(System.IO.Stream stream, int count);
}
