/// <summary>
/// Extends IXmlReaderHandler with WriteBytes, which takes an int together with a byte array.
/// </summary>
internal interface IBytesWriter : IXmlReaderHandler
{
    void WriteBytes(int p0, byte[] p1);
}
