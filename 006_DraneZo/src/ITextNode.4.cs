/// <summary>
/// von text node with name parts, per-index char checks, zgn attributes, length and a string next
/// link; object.ToString satisfies ToString.
/// </summary>
internal interface ITextNode: von
{
	bool IsEmpty();
	void SetEmpty(bool value);
	string GetPrefix();
	string GetLocalName();
	string GetNamespace();
	char GetCharAt(int index);
	bool IsWhitespaceAt(int index);
	zgn GetAttributes();
	void SetAttributes(zgn value);
	int GetLength();
	IGlyphIds GetValueType();
	void Clear();
    string GetNext();
		void SetNext(string value);
    string ToString();
}
