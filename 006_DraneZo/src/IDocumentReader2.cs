/// <summary>
/// Validates and decodes PDF objects from text readers or byte arrays, reports success through bool
/// returns, and keeps an open flag.
/// </summary>
internal interface IDocumentReader2
{
	IElementWriter2 GetStreamHeader();

	PdfObjectType GetObjectType();

	bool Validate(ITextReader reader);

	bool Validate(byte[] data);

	bool TryWrite(IByteWriter writer);

	bool TryDecode(byte[] data, ITextReader reader, out IPdfObject result);

	bool IsOpen();

	void SetOpen(bool open);
}
