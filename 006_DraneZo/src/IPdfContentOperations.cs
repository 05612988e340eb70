/// <summary>
/// Manages a sequence of data cursors and field entries within a document. It appends, inserts,
/// removes, clones and slices cursors, extracts and removes entries by range or by cursor, and
/// attaches cursors with an optional replace. It keeps change, suspended and locked flags, holds
/// reference and style lists, and reads or writes document objects by object number and generation,
/// as PDF indirect references are addressed.
/// </summary>
internal interface IPdfContentOperations
{
	IConfigStore GetBounds();

	ReferenceList GetStyle();

	void Append(IDataCursor cursor);

	IDataCursor Clone(IDataCursor cursor);

	void Insert(IDataCursor cursor, int index);

	void Remove(IDataCursor cursor);

	void Append(IIndexedCollection3 collection);

	void Reset();

	IDataCursor Slice(int start, int length);

	IDataCursor Slice(int start, int length, bool copy);

	IIndexedCollection3 GetCollection(int index);

	void Flush();

	void Skip(int count);

	bool Contains(IDataCursor cursor);

	int GetLength();

	int GetCount();

	void Compact();

	DraneZo.Document GetDocument();

	int Measure(int index);

	FieldEntry Extract(int start, int length);

	FieldEntry Extract(IDataCursor cursor);

	IDataCursor Slice(FieldEntry entry);

	void Insert(int index, int start, int length);

	void Remove(FieldEntry entry);

	bool CanAttach(IDataCursor cursor);

	void Attach(IDataCursor cursor, bool replace);

	FieldEntry[] GetRuns();

	bool HasChanges();

	void SetHasChanges(bool value);

	bool IsSuspended();

	void SetSuspended(bool value);

	bool IsLocked();

	void SetLocked(bool value);

	ReferenceList GetReferences();

	void AddEntry(FieldEntry entry);

	void Clear();

	IDocumentObject GetObject(int objectNumber, int generation);

	void SetObject(int objectNumber, int generation, IDocumentObject value);
}
