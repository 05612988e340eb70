/// <summary>
/// Raw byte payload that can be read or replaced, with a header.
/// </summary>
internal interface IDataBlob
{
	byte[] GetData();

	void SetData(byte[] data);

	IBoundingRect GetHeader();
}
