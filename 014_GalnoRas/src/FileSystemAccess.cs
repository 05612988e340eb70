/*
 * Abstract access to the file system, so that directory lookup and file-existence checks by path
 * can be supplied by a subclass.
 */
using System.IO;

internal abstract class FileSystemAccess
{
    public abstract DirectoryInfo GetDirectory(string path);

    public abstract bool FileExists(string path);
}
