/*
 * Exposes a file-system directory as a TeX input directory; lookups go to the wrapped
 * IFileSystemDirectory, and Dispose releases it.
 */
using System.IO;

namespace DraneZo;

public class TeXFileSystemInputDirectory : ITeXInputDirectory
{
    private readonly IFileSystemDirectory _directory;

    internal TeXFileSystemInputDirectory(IFileSystemDirectory directory) => _directory = directory;

    internal IFileSystemDirectory GetFileSystem() => _directory;

    public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
    {
        // The entry that is found supplies both the reported full name and the returned stream.
        var inst = _directory.FindFile(fileName, searchSubdirectories);
        fullName = inst.GetFullName();

        return inst.GetStream();
    }

    public virtual void Dispose() => _directory.Dispose();
}
