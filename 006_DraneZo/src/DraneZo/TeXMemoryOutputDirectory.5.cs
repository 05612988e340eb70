/*
 * Keeps TeX files in memory: a DocumentMetadata handle created in the constructor serves both
 * lookups of existing files and creation of output files, each returning a stream and full name,
 * and Dispose releases it.
 */
using System.IO;

namespace DraneZo;

public class TeXMemoryOutputDirectory : ITeXOutputDirectory
{
    private readonly IQueryHandle _directory;

    public TeXMemoryOutputDirectory() => _directory = new DocumentMetadata();

    public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
    {
        var inst = _directory.FindFile(fileName, searchSubdirectories);
        fullName = inst.GetFullName();

        return inst.GetStream();
    }

    public Stream GetOutputFile(string fileName, out string fullName)
    {
        var inst = _directory.Execute(fileName);
        fullName = inst.GetFullName();

        return inst.GetStream();
    }

    public virtual void Dispose() => _directory.Dispose();
}
