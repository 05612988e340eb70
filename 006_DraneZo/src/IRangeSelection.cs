/// <summary>
/// Contract for a selection over list nodes inside an IBlock container, with start and end ranges.
/// It inserts, wraps, removes and slices nodes, addresses positions both by index and by row/column
/// points, reads and writes cells by row and column, and carries collapsed, read-only, visible and
/// attached state along with normalize, collapse, move and commit steps.
/// </summary>
internal interface IRangeSelection
{
	IBlock GetContainer();

	IRange2 GetStart();

	void Insert(IListNode node);

	IListNode Wrap(IListNode node);

	void InsertAt(IListNode node, int index);

	void Remove(IListNode node);

	void Insert(IIndexedList list);

	void Clear();

	IListNode Slice(int start, int end);

	IListNode Slice(int start, int end, bool inclusive);

	IIndexedList GetItem(int index);

	void Normalize();

	void SetLength(int length);

	bool Contains(IListNode node);

	int GetCount();

	int GetIndex();

	void Collapse();

	DraneZo.Document GetDocument();

	int GetOffset(int index);

	IPoint GetPosition(int row, int column);

	IPoint GetPosition(IListNode node);

	IListNode Slice(IPoint point);

	void InsertAt(int row, int column, int count);

	void Remove(IPoint point);

	bool IsBefore(IListNode node);

	void SetAttached(IListNode node, bool attached);

	IPoint[] GetPoints();

	bool IsCollapsed();

	void SetCollapsed(bool collapsed);

	bool IsStart();

	void SetReadOnly(bool readOnly);

	bool IsReadOnly();

	void SetVisible(bool visible);

	IRange2 GetEnd();

	void MoveTo(IPoint point);

	void Commit();

	IPdfObject GetCell(int row, int column);

	void SetCell(int row, int column, IPdfObject value);
}
