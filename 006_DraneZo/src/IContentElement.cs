/// <summary>
/// Content node contract: container and first-child links, visibility and lock flags with setters,
/// a role, a span given by start index and length, an emptiness check and a timestamp.
/// </summary>
internal interface IContentElement : IStyleContext2, IDocumentNode
{
	IStyleContext2 GetContainer();

	bool IsVisible2();

	void SetVisible(bool visible);

	ContentRole GetRole();

	int GetStartIndex();

	int GetLength();

	IStyleContext2 GetFirstChild();

	void SetFirstChild(IStyleContext2 child);

	bool IsLocked2();

	void SetLocked(bool locked);

	bool IsEmpty();

	long GetTimestamp();
}
