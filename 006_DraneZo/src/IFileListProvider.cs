/// <summary>
/// Declares access to an array of names and to a text output for files.
/// </summary>
internal interface IFileListProvider
{
	string[] GetNames();

	ITextOutput GetFiles();
}
