/// <summary>
/// IGraphicsState extension that holds IStyleHolder items. It offers cursor, count and indexed
/// access, first, next, previous and last moves, rewind, seek with options, compaction, a font-size
/// setter, and Fill from parallel char, code and width arrays.
/// </summary>
internal interface ITokenBuffer : IGraphicsState
{
	IStyleHolder GetCursor();

	int GetCount();

	IStyleHolder GetAt(int index);

	void MoveFirst();

	void MoveNext();

	void MovePrevious();

	void MoveLast();

	void SetFontSize(int size);

	void Rewind();

	void Seek(int position, ISearchOptions options);

	void Compact();

	void Fill(char[] chars, int[] codes, int[] widths, bool reset);
}
