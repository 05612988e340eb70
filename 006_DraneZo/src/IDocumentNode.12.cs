/// <summary>
/// Document element with an enabled flag, name, text, value, per-index character and set-flag
/// access, a settable parent and depth, a container, a refreshable state and a settable key.
/// </summary>
internal interface IDocumentNode : IDomElement
{
	bool IsEnabled();

	void SetEnabled(bool enabled);

	string GetName();

	string GetText();

	string GetValue();

	char GetCharAt(int index);

	bool IsSet(int index);

	IContainerNode GetParent();

	void SetParent(IContainerNode parent);

	int GetDepth();

	IIndexSource2 GetContainer();

	void Refresh();

	string GetKey();

	void SetKey(string key);

	string ToString();
}
