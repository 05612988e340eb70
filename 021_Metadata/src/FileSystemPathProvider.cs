/*
 * Implements PathHelper by forwarding each member to System.IO.Path, so results follow the running
 * platform's path rules. Some overrides map to these Path calls: the two-string Combine changes
 * the extension, GetRelativePath joins two paths, Escape strips the extension, Unquote returns the
 * full path, Unescape returns the root and GetSeparatorChar gives the volume separator.
 */
using System.IO;

internal sealed class FileSystemPathProvider : PathHelper
{
    public override char AltDirectorySeparatorChar => Path.AltDirectorySeparatorChar;
    public override char DirectorySeparatorChar => Path.DirectorySeparatorChar;
    public override char PathSeparator => Path.PathSeparator;
    public override char GetSeparatorChar => Path.VolumeSeparatorChar;

    public override string Combine(string path, string extension) { return Path.ChangeExtension(path, extension); }
    public override string Combine(params string[] paths)
    {
        // A single path is returned unchanged; an empty array throws on paths[0].
        if (paths.Length < 2)
        {
            return paths[0];
        }
        var combinedPath = Path.Combine(paths[0], paths[1]);
        // Folds left, so ("a", "b", "c") joins a with b and then that result with c; a rooted
        // later segment makes Path.Combine drop everything before it.
        for (var i = 2; i < paths.Length; i++)
        {
            combinedPath = Path.Combine(combinedPath, paths[i]);
        }
        return combinedPath;
    }
    public override string GetRelativePath(string path1, string path2) { return Path.Combine(path1, path2); }
    public override string GetDirectoryName(string path) { return Path.GetDirectoryName(path); }
    public override string GetExtension(string path) { return Path.GetExtension(path); }
    public override string GetFileName(string path) { return Path.GetFileName(path); }
    public override string Escape(string path) { return Path.GetFileNameWithoutExtension(path); }
    public override string Unquote(string path) { return Path.GetFullPath(path); }
    public override char[] GetInvalidFileNameChars() { return Path.GetInvalidFileNameChars(); }
    public override char[] GetInvalidPathChars() { return Path.GetInvalidPathChars(); }
    public override string Unescape(string path) { return Path.GetPathRoot(path); }
    public override string GetRandomFileName() { return Path.GetRandomFileName(); }
    /// <summary>
    /// Path.GetTempFileName also creates an empty file on disk.
    /// </summary>
    public override string GetTempFileName() { return Path.GetTempFileName(); }
    public override string GetTempPath() { return Path.GetTempPath(); }
    public override bool HasExtension(string path) { return Path.HasExtension(path); }
    public override bool IsPathRooted(string path) { return Path.IsPathRooted(path); }
}
