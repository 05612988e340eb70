/// <summary>
/// Extends IXmlReaderHandler with a method that writes a byte array at an integer offset.
/// </summary>
internal interface IByteSink : IXmlReaderHandler
{
    void WriteBytes(int offset, byte[] data);
}
