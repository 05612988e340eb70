/// <summary>
/// Extends the loader interface by writing a byte array at a given offset.
/// </summary>
internal interface IByteWriter : IXmlLoader
{
	void Write(int offset, byte[] data);
}
