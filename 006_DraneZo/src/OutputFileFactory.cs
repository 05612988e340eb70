/*
 * Creates output files in the directory of a given path. Each file is named from that path's base
 * name and extension, not from the arguments, whenever those are non-null.
 */
using System.IO;

internal sealed class OutputFileFactory : ContentSource2, System.IDisposable
{
	private readonly string directory;

	private readonly string baseName;

	private readonly string extension;

	public OutputFileFactory(string path)
	{
		directory = Path.GetDirectoryName(path);
		baseName = Path.GetFileNameWithoutExtension(path);
		extension = Path.GetExtension(path);
	}

	public Stream OpenRead(string prefix, string ext)
	{
		prefix = baseName ?? prefix;
		ext = extension ?? ext;
		string path = string.Format(StringDecoder2.GetString(1580699451), prefix, ext);
		// File.Create creates the file or truncates an existing one, so repeated calls with the
		// same name overwrite earlier output.
		return File.Create(Path.Combine(directory, path));
	}

	public Stream OpenReadBuffered(string prefix, string ext, int pageNumber)
	{
		prefix = baseName ?? prefix;
		ext = extension ?? ext;
		string path = string.Format(StringDecoder2.GetString(1580366150), prefix, pageNumber, ext);
		return File.Create(Path.Combine(directory, path));
	}

	public void WriteStream(Stream stream)
	{
		stream?.Dispose();
	}

	public void Dispose()
	{
	}
}
