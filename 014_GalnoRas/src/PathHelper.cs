/// <summary>
/// Abstraction over file system path operations.
/// </summary>
internal abstract class PathHelper
{
    /// <summary>
    /// Declares no state, so every path operation and separator character comes from the concrete
    /// subclass that overrides these members.
    /// </summary>
    public abstract char GetSeparatorChar();
    public abstract char GetPathSeparatorChar();
    public abstract char GetAltSeparatorChar();
    public abstract char GetVolumeSeparatorChar();
    /// <summary>
    /// Combine joins exactly two segments, while CombineAll takes an array of segments.
    /// </summary>
    public abstract string Combine(string path1, string path2);
    public abstract string CombineAll(string[] paths);
    public abstract string ChangeExtension(string path, string extension);
    public abstract string GetDirectoryName(string path);
    public abstract string GetExtension(string path);
    public abstract string GetFileName(string path);
    public abstract string GetFileNameWithoutExtension(string path);
    public abstract string GetFullPath(string path);
    public abstract char[] GetInvalidPathChars();
    public abstract char[] GetInvalidFileNameChars();
    public abstract string GetPathRoot(string path);
    public abstract string GetTempFileName();
    public abstract string GetTempPath();
    /// <summary>
    /// Three members produce temporary or random names or locations: GetTempFileName, GetTempPath
    /// and GetRandomFileName.
    /// </summary>
    public abstract string GetRandomFileName();
    public abstract bool HasExtension(string path);
    public abstract bool IsPathRooted(string path);

    /// <summary>
    /// Protected, so this type can be constructed only through a derived class.
    /// </summary>
    protected PathHelper()
    {
    }
}
