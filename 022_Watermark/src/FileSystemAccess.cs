/*
 * Abstract file system access that looks up a directory by a path string and tests whether a path
 * exists.
 */
using System.IO;

internal abstract class FileSystemAccess
{
    public abstract DirectoryInfo GetDirectory(string p0);
    public abstract bool Exists(string p0);
}
