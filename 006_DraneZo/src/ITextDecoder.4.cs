/*
 * Decoder over text runs with state that can be reset, plus escaping, writing, character reads and
 * filter step lookup. Several reads take a Latin flag or an EOF flag, and warning 618 for obsolete
 * members is disabled.
 */
#pragma warning disable 618

internal interface ITextDecoder : ITextTransformer
{
	IDecoderContext GetContext();
	void ResetState();
	string Escape2(string path, bool append, bool compress);
	void Write(ITextRun strmlength, bool useEof);
	char GetCharAt(int idx, bool bLatin);
	void ReadInto(int strt, bool bLatin, ref CharBuffer ht);
	FilterStep[] GetItems(ITextRun spos);
	FilterStep[] GetItems(ITextRun spos, bool useEof);
	FilterStep GetItem(int slot);
	FilterStep GetItem(int slot, bool useEof);
}
