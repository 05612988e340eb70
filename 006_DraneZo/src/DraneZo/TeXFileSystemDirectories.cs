/*
 * Adapts an IArchive to the TeX directory interfaces: reads go through OpenEntry and writes
 * through GetNamespace, and each lookup result supplies both the resolved full name and the
 * stream. The wrapper owns the archive, and Dispose disposes it.
 */
using System.IO;

namespace DraneZo;

public class TeXFileSystemInputDirectory : ITeXInputDirectory, System.IDisposable
{
	private readonly IArchive directory;

	internal TeXFileSystemInputDirectory(IArchive inputDirectoryImpl)
	{
		directory = inputDirectoryImpl;
	}

	internal IArchive GetBaseDirectory()
	{
		return directory;
	}

	public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
	{
		FileLookupResult result = directory.OpenEntry(fileName, searchSubdirectories);
		fullName = result.gbdp();
		return (result.gbdq());
	}

	public virtual void Dispose()
	{
		directory.Dispose();
	}
}

public class TeXFileSystemOutputDirectory : TeXFileSystemInputDirectory, ITeXOutputDirectory, ITeXInputDirectory,
    System.IDisposable
{
    internal TeXFileSystemOutputDirectory(IArchive outputDirectoryImpl) : base(outputDirectoryImpl)
    {
    }

    public Stream GetOutputFile(string fileName, out string fullName)
    {
        // The archive given to the constructor must also implement IPrefixMap; otherwise the
        // as-cast yields null and this call throws NullReferenceException.
        FileLookupResult result = (GetBaseDirectory() as IPrefixMap).GetNamespace(fileName);
        fullName = result.gbdp();
        return (result.gbdq());
    }
}
