/// <summary>
/// Declares a sink that writes a byte buffer at an int offset.
/// </summary>
internal interface IBufferSink : IBufferBase {
    void WriteBuffer(int offset, byte[] buffer);
}
