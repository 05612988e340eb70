/// <summary>
/// Holds a byte array through get and set methods, and reports its PdfTokenType.
/// </summary>
internal interface IBinaryHolder
{
	byte[] GetBytes();

	void SetBytes(byte[] bytes);

	PdfTokenType GetInfo();
}
