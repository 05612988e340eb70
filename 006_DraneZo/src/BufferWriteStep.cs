/// <summary>
/// Hands the buffer and byte count a to the output stream; the end marker writes nothing.
/// </summary>
internal sealed class BufferWriteStep : BitWriterBase
{
    protected override void WriteBufferedBytes(int a) => GetOutputStream().__na7ffa64d6a4f5246f269d349(GetBuffer(), a);
    protected override void WriteEndMarker() { }
}
