/// <summary>
/// Adds a single method that takes an int offset and a byte array to the reader-handler contract.
/// </summary>
internal interface IByteWriter : IXmlReaderHandler
{
    void WriteBytes(int offset, byte[] data);
}
