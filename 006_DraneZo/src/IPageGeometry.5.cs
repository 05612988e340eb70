/// <summary>
/// Declares page geometry as long left, top, right and bottom edges, with setters only for left and
/// top, plus origin, offset, cell lookup and Normalize.
/// </summary>
internal interface IPageGeometry : IDocumentNode3, IChildCollection
{
	long GetLeft();

	void SetLeft(long left);

	long GetTop();

	void SetTop(long top);

	long GetRight();

	ITextStreamReader GetSize();

	bool IsEmpty();

	IPdfDictionary GetOrigin();

	long GetBottom();

	ITreeNode2 GetCell(int row, int column);

	IPdfDictionary GetOffset();

	void SetOffset(IPdfDictionary offset);

	void Normalize();
}
