/// <summary>
/// Bounds-checking cursor with a position, a single-step advance and a rewind.
/// </summary>
internal interface IReaderCursor : IBoundsChecker
{
	int GetPosition();

	void MoveNext();

	void Rewind();
}
