using System.IO;

namespace DraneZo;

/// <summary>
/// Provides a readable and writable TeX directory held in memory. Both lookups go to the single
/// MemoryDirectory created in the constructor, and Dispose releases it.
/// </summary>
public class TeXMemoryOutputDirectory : ITeXOutputDirectory, ITeXInputDirectory, System.IDisposable
{
	private readonly IPrefixMap directory;

	public TeXMemoryOutputDirectory()
	{
		directory = new MemoryDirectory();
	}

	public Stream GetFile(string fileName, out string fullName, bool searchSubdirectories = false)
	{
		FileLookupResult result = directory.OpenEntry(fileName, searchSubdirectories);
		fullName = result.gbdp();
		return (result.gbdq());
	}

	public Stream GetOutputFile(string fileName, out string fullName)
	{
		FileLookupResult result = directory.GetNamespace(fileName);
		fullName = result.gbdp();
		return (result.gbdq());
	}

	public virtual void Dispose()
	{
		directory.Dispose();
	}
}
