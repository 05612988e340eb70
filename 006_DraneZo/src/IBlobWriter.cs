/// <summary>
/// Extends IXmlReaderHandler with a single call that writes a byte array at an int offset.
/// </summary>
internal interface IBlobWriter : IXmlReaderHandler
{
	void WriteBytes(int offset, byte[] data);
}
