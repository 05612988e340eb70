/// <summary>
/// Log writer holding an indent, an enabled state and a flag, and writing lines and name-value
/// pairs inside begin and end scopes.
/// </summary>
internal interface ILogWriter
{
	void SetFlag(bool value);

	void WritePair(string name, string value);

	void SetIndent(int indent);

	void WriteLine(string text);

	void BeginScope();

	void SetEnabled(bool enabled);

	void EndScope();
}
