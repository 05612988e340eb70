/// <summary>
/// Holds a title, path, line, column, description and validity flag. The constructor sets all six
/// public fields, which stay writable afterwards.
/// </summary>
internal sealed class RecordDescriptor2
{
	public string Title;

	public string Path;

	public int Line;

	public int Column;

	public string Description;

	public bool IsValid;

	public RecordDescriptor2(string title, string path, int line, int column, string description, bool isValid)
	{
		Title = title;
		Path = path;
		Line = line;
		Column = column;
		Description = description;
		IsValid = isValid;
	}
}
