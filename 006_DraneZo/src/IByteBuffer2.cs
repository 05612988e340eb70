/// <summary>
/// Extends IXmlLoader with one method that writes a byte array at an index.
/// </summary>
internal interface IByteBuffer2 : IXmlLoader

{
	void SetBytes(int index, byte[] data);

}
