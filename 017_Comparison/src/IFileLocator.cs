/// <summary>
/// Resolves a path string to a FileSource through its single Locate method.
/// </summary>
internal interface IFileLocator
{
    FileSource Locate(string path);
}
