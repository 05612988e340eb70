/*
 * Implements PathHelper on top of System.IO.Path, so separators, invalid characters and temp
 * locations are those of the platform the process runs on. Every member except CombineAll forwards
 * directly to Path. CombineAll folds its segments from left to right through Path.Combine.
 */
using System.IO;
internal sealed class SystemPathProvider : PathHelper
{
    public SystemPathProvider()
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override char GetSeparatorChar() { return System.IO.Path.DirectorySeparatorChar; }
    [System.Runtime.CompilerServices.SpecialName]
    public override char GetPathSeparatorChar() { return System.IO.Path.PathSeparator; }
    [System.Runtime.CompilerServices.SpecialName]
    public override char GetAltSeparatorChar() { return System.IO.Path.AltDirectorySeparatorChar; }
    [System.Runtime.CompilerServices.SpecialName]
    public override char GetVolumeSeparatorChar() { return System.IO.Path.VolumeSeparatorChar; }
    /// <summary>
    /// The second parameter is combined as a path segment. If it is rooted, Path.Combine returns it
    /// on its own.
    /// </summary>
    public override string Combine(string path, string extension) { return System.IO.Path.Combine(path, extension); }
    public override string CombineAll(params string[] paths)
    {
        // A single segment is returned unchanged. An empty array makes paths[0] throw
        // IndexOutOfRangeException.
        if (paths.Length < 2)
        {
            return paths[0];
        }
        string combined = System.IO.Path.Combine(paths[0], paths[1]);
        int index;
        // For example, ("a", "b", "c") becomes a/b and then a/b/c with the platform separator. A
        // rooted later segment discards everything before it.
        for (index = 2; index < paths.Length; index++)
        {

            combined = System.IO.Path.Combine(combined, paths[index]);
        }
        return combined;
    }
    public override string ChangeExtension(string first, string second) { return System.IO.Path.ChangeExtension(first, second); }
    public override string GetDirectoryName(string path) { return System.IO.Path.GetDirectoryName(path); }
    public override string GetExtension(string path) { return System.IO.Path.GetExtension(path); }
    public override string GetFileName(string path) { return System.IO.Path.GetFileName(path); }
    public override string GetFileNameWithoutExtension(string path) { return System.IO.Path.GetFileNameWithoutExtension(path); }
    public override string GetFullPath(string path) { return System.IO.Path.GetFullPath(path); }
    public override char[] GetInvalidPathChars() { return System.IO.Path.GetInvalidPathChars(); }
    public override char[] GetInvalidFileNameChars() { return System.IO.Path.GetInvalidFileNameChars(); }
    public override string GetPathRoot(string path) { return System.IO.Path.GetPathRoot(path); }
    /// <summary>
    /// Path.GetTempFileName creates an empty file on disk as well as returning its name.
    /// </summary>
    public override string GetTempFileName() { return System.IO.Path.GetTempFileName(); }
    public override string GetTempPath() { return System.IO.Path.GetTempPath(); }
    /// <summary>
    /// Unlike GetTempFileName, this only returns a random name and creates nothing.
    /// </summary>
    public override string GetRandomFileName() { return System.IO.Path.GetRandomFileName(); }
    public override bool HasExtension(string path) { return System.IO.Path.HasExtension(path); }
    public override bool IsPathRooted(string path) { return System.IO.Path.IsPathRooted(path); }
}
