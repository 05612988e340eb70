/// <summary>
/// Gets and sets a byte array, and reports a PdfTokenType alongside it.
/// </summary>
internal interface IDataHolder
{
	byte[] GetData();

	void SetData(byte[] p0);

	PdfTokenType GetCodec();
}
