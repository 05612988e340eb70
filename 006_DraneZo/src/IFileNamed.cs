/// <summary>
/// Reports a file's name, its path and its riy file info.
/// </summary>
internal interface IFileNamed
{
	string GetFileName();

	string GetFilePath();

	riy GetFileInfo();
}
