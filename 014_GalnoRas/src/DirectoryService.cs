/// <summary>
/// GetDirectory creates the directory and any missing parents before returning it. FileExists tests
/// for a directory, not a file.
/// </summary>
internal sealed class DirectoryService : FileSystemAccess
{
    public DirectoryService()
    {
    }

    public override global::System.IO.DirectoryInfo GetDirectory(string path)
    {
        return global::System.IO.Directory.CreateDirectory(path);
    }

    public override bool FileExists(string directoryPath)
    {
        return global::System.IO.Directory.Exists(directoryPath);
    }
}
