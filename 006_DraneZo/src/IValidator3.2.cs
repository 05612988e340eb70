/// <summary>
/// Validation contract exposing a processor and a PdfTokenType, with validation of a reader or a
/// byte array, bool-returning TryWrite and TryDecode, a validity check and an enable switch.
/// </summary>
internal interface IValidator3
{
	IStreamProcessor GetProcessor();

	PdfTokenType GetDecoder();

	bool Validate(IBinaryStreamReader reader);

	bool Validate(byte[] data);

	bool TryWrite(IStreamWriter3 writer);

	/// <summary>
	/// TryDecode signals success through its bool and returns the decoded object through the out
	/// parameter result.
	/// </summary>
	bool TryDecode(byte[] data, IBinaryStreamReader reader, out IPdfObject result);

	bool IsValid();
	void SetEnabled(bool enabled);
}
