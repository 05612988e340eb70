using System.IO;

/// <summary>
/// Supplies the contents of a file as a stream.
/// </summary>
internal sealed class FileSource : IDataSource2
{
	/// <summary>
	/// The path of the file.
	/// </summary>
	private string path;

	/// <summary>
	/// Initializes a new instance of the <see cref="FileSource"/> class with the specified file path.
	/// </summary>
	/// <param name="path">The path of the file.</param>
	public FileSource(string path)
	{
		this.path = path;
	}

	/// <summary>
	/// Returns the file path.
	/// </summary>
	/// <returns>The file path.</returns>
	public string GetPath()
	{
		return path;
	}

	/// <summary>
	/// Sets the file path.
	/// </summary>
	/// <param name="value">The new file path.</param>
	public void SetPath(string value)
	{
		path = value;
	}

	/// <summary>
	/// Opens the file for reading.
	/// </summary>
	/// <returns>A read-only stream over the file.</returns>
	public override Stream OpenStream()
	{
		// Every call opens a new read-only stream, and the caller must dispose it.
		return File.OpenRead(path);
	}

	/// <summary>
	/// Returns the length of the file, or -1 if the file does not exist.
	/// </summary>
	/// <returns>The file size in bytes, or -1 if the file does not exist.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public override long GetLength()
	{
		// The file is queried again on each call, so the length reflects its state at that moment.
		// A missing file returns -1, which tells it apart from an empty file that returns 0.
		FileInfo fileInfo = new FileInfo(path);
		if (!fileInfo.Exists)
		{
			return -1L;
		}
		return fileInfo.Length;
	}

	/// <summary>
	/// Creates a new instance of <see cref="FileSource"/> with the same file path as the current instance.
	/// </summary>
	/// <returns>A new <see cref="FileSource"/> instance that references the same file path.</returns>
	public override object Clone()
	{
		// Only the path is copied, so streams opened through the original are not shared with the
		// clone.
		return new FileSource(path);
	}
}
