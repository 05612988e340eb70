/// <summary>
/// Writes the chunk at a given index to an output stream and returns a bool.
/// </summary>
internal interface IChunkWriter
{
    bool WriteChunk(int index, System.IO.Stream output);
}
