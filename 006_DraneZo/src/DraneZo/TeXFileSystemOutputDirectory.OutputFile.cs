/*
 * Opens output files by casting the wrapped directory to IQueryHandle and running Execute with the
 * name, returning the stream and full name.
 */
using System.IO;

namespace DraneZo;

public partial class TeXFileSystemOutputDirectory : TeXFileSystemInputDirectory, ITeXOutputDirectory
{
    public Stream GetOutputFile(string fileName, out string fullName)
    {
        var inst = (GetFileSystem() as IQueryHandle)!.Execute(fileName);
        fullName = inst.GetFullName();

        return inst.GetStream();
    }
}
