/// <summary>
/// IPdfObject with a read-only name, a text value with getter and setter, and ToString redeclared
/// as an interface member.
/// </summary>
internal interface INamedValue2 : IPdfObject
{
	string GetName();

	string GetText();

	void SetText(string text);

	string ToString();
}
