/// <summary>
/// Holds styled nodes that can be addressed by line and column, by index or through spans. Nodes
/// can be inserted, replaced, removed or cleared, and lines can be read one at a time. The
/// container reports its count and capacity and carries lock, freeze and selection flags. PdfObject
/// slots at a line and column add another form of addressing.
/// </summary>
internal interface IDocumentContainer
{
	IDictionaryStore GetRenderer();
	IPoint GetPosition();
	void Insert(IStyledNode pComponent);
	IStyledNode Replace(IStyledNode pComponent);
	void InsertAt(IStyledNode pComponent, int slot);
	void Remove(IStyledNode pComponent);
	/// <summary>
	/// Overload of Insert that takes an ILine instead of a styled node.
	/// </summary>
	void Insert(ILine pDependent);
	void Clear();
	IStyledNode GetItem(int line, int col);
	IStyledNode GetItem(int line, int col, bool cacheable);
	ILine GetLine(int line);
	void Refresh();
	void Truncate(int which);
	bool Contains(IStyledNode value);
	int GetCount();
	int GetCapacity();
	void Invalidate();
	DraneZo.Document GetDocument();
	int GetOffsetAt(int index);
	ISpan GetSpan(int line, int col);
	ISpan GetSpan(IStyledNode pComponent);
	IStyledNode GetItem(ISpan value);
	/// <summary>
	/// Overload of InsertAt that takes a line, a column and a length instead of a node and a slot.
	/// </summary>
	void InsertAt(int lin, int col, int length);
	void Remove(ISpan value);
	bool IsOwnedBy(IStyledNode pComponent);
	void SetOwner(IStyledNode pComponent, bool recalculate);
	ISpan[] GetAllSpans();
	bool IsLocked();
	void SetLocked(bool value);
	bool IsFrozen();
	void SetFrozen(bool newVal);
	bool IsSelected();
	void SetSelected(bool newVal);
	IPoint GetCursor();
	void AddSpan(ISpan value);
	void Normalize();
	PdfObject GetSlot(int line, int col);
	void SetSlot(int lin, int col, PdfObject ancestor);
}
