/// <summary>
/// Node interface with settable 64-bit start and end, a settable tail, and length, sub-range and
/// reset members.
/// </summary>
internal interface IRangeCursor : PdfObject, IObjectNode
{
	long GetStart();

	void SetStart(long start);

	long GetEnd();

	void SetEnd(long end);

	long GetLength();

	ITextSource GetRange();

	bool IsEmpty();

	IDocumentCollection GetHead();

	long GetOffset();

	/// <summary>
	/// GetSubRange takes int start and length, unlike the 64-bit positions above.
	/// </summary>
	IStyledNode GetSubRange(int start, int length);

	IDocumentCollection GetTail();

	void SetTail(IDocumentCollection tail);

	void Reset();
}
