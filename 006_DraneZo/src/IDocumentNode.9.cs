/// <summary>
/// Node contract that adds parent, sibling, depth, index, visibility and lock state to von.
/// </summary>
internal interface IDocumentNode: von, kvd
{
	von GetParent();
	bool IsVisible();
	void SetVisible(bool value);
	pgc GetChildren();
	int GetDepth();
	int GetIndex();
	von GetNext();
	void SetNext(von value);
	bool IsLocked();
	void SetLocked(bool value);
	bool IsEmpty();
}
