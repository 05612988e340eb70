/// <summary>
/// Reader handler that also accepts raw bytes written at a given integer offset.
/// </summary>
internal interface IBufferSink : IXmlReaderHandler
{
    void WriteBytes(int offset, byte[] data);
}
