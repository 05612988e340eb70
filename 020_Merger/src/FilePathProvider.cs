using System.IO;

internal sealed class FilePathProvider : PathProviderBase
{
    public FilePathProvider()
    {
    }

    public override char GetAltDirectorySeparatorChar()
    {
        return Path.AltDirectorySeparatorChar;
    }

    public override char GetDirectorySeparatorChar()
    {
        return Path.DirectorySeparatorChar;
    }

    public override char GetPathSeparator()
    {
        return Path.PathSeparator;
    }

    public override char GetVolumeSeparatorChar()
    {
        return Path.VolumeSeparatorChar;
    }

    public override string ChangeExtension(string path, string extension)
    {
        return Path.ChangeExtension(path, extension);
    }

    public override string CombineMany(params string[] paths)
    {
        if (paths.Length < 2)
        {
            return paths[0];
        }
        string result = Path.Combine(paths[0], paths[1]);
        for (int i = 2; i < paths.Length; i++)
        {
            result = Path.Combine(result, paths[i]);
        }
        return result;
    }

    public override string CombinePaths(string first, string second)
    {
        return Path.Combine(first, second);
    }

    public override string GetDirectory(string path)
    {
        return Path.GetDirectoryName(path);
    }

    public override string GetExtension(string path)
    {
        return Path.GetExtension(path);
    }

    public override string GetFileName(string path)
    {
        return Path.GetFileName(path);
    }

    public override string GetFileNameWithoutExtension(string path)
    {
        return Path.GetFileNameWithoutExtension(path);
    }

    public override string GetFullPath(string path)
    {
        return Path.GetFullPath(path);
    }

    public override char[] GetInvalidFileNameChars()
    {
        return Path.GetInvalidFileNameChars();
    }

    public override char[] GetInvalidPathChars()
    {
        return Path.GetInvalidPathChars();
    }

    public override string GetPathRoot(string path)
    {
        return Path.GetPathRoot(path);
    }

    public override string GetRandomFileName()
    {
        return Path.GetRandomFileName();
    }

    public override string GetTempFileName()
    {
        return Path.GetTempFileName();
    }

    public override string GetTempPath()
    {
        return Path.GetTempPath();
    }

    public override bool HasExtension(string path)
    {
        return Path.HasExtension(path);
    }

    public override bool IsPathRooted(string path)
    {
        return Path.IsPathRooted(path);
    }
}
