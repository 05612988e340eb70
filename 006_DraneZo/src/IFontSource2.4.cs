/// <summary>
/// Font source that exposes its program and descriptor, tests matches against a reader or bytes,
/// decodes, accepts writers and tracks whether it is embedded.
/// </summary>
interface IFontSource2
{
	aayb GetFontProgram();

	PdfObjectType GetFontDescriptor();

	bool Matches(ITextReader p0);

	bool MatchesBytes(byte[] p0);

	bool Accept(IStreamWriter p0);

	bool TryDecode(byte[] p0, ITextReader p1, out IDictionaryItem p2);

	bool IsEmbedded();

	void SetEmbedded(bool p0);
}
