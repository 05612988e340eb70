/// <summary>
/// Value-type bundle of five descriptive document strings; a default instance has all five set to
/// null.
/// </summary>
internal struct DocumentInfo
{
	public string Title;

	public string Author;

	public string Subject;

	public string Keywords;

	public string Creator;
}
