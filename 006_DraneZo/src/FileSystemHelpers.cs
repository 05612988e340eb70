/*
 * Static path helpers over System.IO: an existence test that accepts files and directories,
 * full-path resolution, resolution against the current directory, and directory creation.
 */
using System.IO;

internal sealed class FileSystemHelpers : MemberAccessor
{
    #region Constructors

    public FileSystemHelpers()
    {
        InitializeBase(this);
    }

    #endregion

    #region Methods

    protected static void InitializeBase(FileSystemHelpers helpers)
    {
    }

    public static bool PathExists(string path)
    {
        if (File.Exists(path) || Directory.Exists(path))
        {
            return true;
        }
        return false;
    }

    public static string GetFullPath(string path)
    {
        return new FileInfo(path).FullName;
    }

    public static string ResolveAgainstCurrent(string path)
    {
        // A path accepted by abnf.havz is returned unchanged; otherwise the current directory,
        // passed through abnf.havy, and the path go together to abnf.havw.
        if (abnf.havz(path))
        {
            return path;
        }
        return abnf.havw(new ElementList3<string>(new string[]
        {
            abnf.havy(Directory.GetCurrentDirectory()),
            path
        }));
    }

    public static void EnsureDirectory(string path)
    {
        // Directory.CreateDirectory also creates missing parents and does nothing if the directory
        // already exists.
        Directory.CreateDirectory(path);
    }

    #endregion
}
