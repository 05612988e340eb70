using System.IO;

/// <summary>
/// A base class for resolving directories.
/// </summary>
internal abstract class DirectoryResolverBase
{
    /// <summary>
    /// Maps a path to a directory; each subclass decides how.
    /// </summary>
    public abstract DirectoryInfo ResolveDirectory(string path);

    public abstract bool DirectoryExists(string path);

    protected DirectoryResolverBase()
    {
    }
}
