/*
 * Matches, parses and writes one kind of PDF token from text or bytes, and its strict mode can be
 * switched on or off.
 */
using DraneZo;

internal interface IPdfSigner
{
	ISymbolResolver GetResolver();

	PdfTokenType GetTokenType();

	bool Matches(ITextReader p0);

	bool Matches(byte[] p0);

	bool Write(IByteWriter p0);

	bool TryParse(byte[] p0, ITextReader p1, out IPdfNode p2);

	bool IsStrict();

	void SetStrict(bool p0);
}
