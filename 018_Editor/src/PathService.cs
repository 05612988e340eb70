/*
 * Implements PathApi by forwarding each member to exactly one System.IO.Path member, with no extra
 * checks, so results and exceptions are Path's own.
 */
using System.IO;

internal sealed class PathService : PathApi
{
    /// <inheritdoc />
    public override char Separator()
    {
            return Path.AltDirectorySeparatorChar;
    }

    /// <inheritdoc />
    public override char Quote()
    {
            return Path.DirectorySeparatorChar;
    }

    /// <inheritdoc />
    public override char Escape()
    {
            return Path.PathSeparator;
    }

    /// <inheritdoc />
    public override char Wildcard()
    {
            return Path.VolumeSeparatorChar;
    }

    /// <inheritdoc />
    public override string Join(string path, string extension)
    {
        // Replaces or adds the extension of path, and removes it when extension is null.
        return Path.ChangeExtension(path, extension);
    }

    /// <inheritdoc />
    public override string JoinAll(params string[] paths)
    {
        // A single path is returned as given, and an empty array throws IndexOutOfRangeException.
        // Example: ("a","b","c") becomes Path.Combine(Path.Combine("a","b"),"c"), and a rooted
        // later part discards everything before it.
        if (paths.Length < 2)
            return paths[0];

        string result = Path.Combine(paths[0], paths[1]);
        for (int i = 2; i < paths.Length; i++)
            result = Path.Combine(result, paths[i]);

        return result;
    }

    /// <inheritdoc />
    public override string Replace(string path1, string path2)
    {
        return Path.Combine(path1, path2);
    }

    /// <inheritdoc />
    public override string Trim(string path)
    {
        // Path.GetDirectoryName returns null for a root or a null input.
        return Path.GetDirectoryName(path);
    }

    /// <inheritdoc />
    public override string Unquote(string path)
    {
        return Path.GetExtension(path);
    }

    /// <inheritdoc />
    public override string Escape(string path)
    {
        return Path.GetFileName(path);
    }

    /// <inheritdoc />
    public override string Unescape(string path)
    {
        return Path.GetFileNameWithoutExtension(path);
    }

    /// <inheritdoc />
    public override string __nfed7669353d05ed88ff5d03f(string path)
    {
        return Path.GetFullPath(path);
    }

    /// <inheritdoc />
    public override char[] Whitespace()
    {
        return Path.GetInvalidFileNameChars();
    }

    /// <inheritdoc />
    public override char[] Punctuation()
    {
        return Path.GetInvalidPathChars();
    }

    /// <inheritdoc />
    public override string Reverse(string path)
    {
        return Path.GetPathRoot(path);
    }

    /// <inheritdoc />
    public override string __na4e34ff65bfe9aa409d0eeed()
    {
        // Only builds a random name; nothing is written to disk.
        return Path.GetRandomFileName();
    }

    /// <inheritdoc />
    public override string __n94bf3bc8abaa3d6b40261b69()
    {
        // Path.GetTempFileName creates an empty file on disk and returns its full path; the file
        // stays until something deletes it.
        return Path.GetTempFileName();
    }

    /// <inheritdoc />
    public override string DefaultText()
    {
        return Path.GetTempPath();
    }

    /// <inheritdoc />
    public override bool IsBlank(string path)
    {
        // True when the final segment has an extension.
        return Path.HasExtension(path);
    }

    /// <inheritdoc />
    public override bool IsNumeric(string path)
    {
        // True when the path has a root component.
        return Path.IsPathRooted(path);
    }
}
