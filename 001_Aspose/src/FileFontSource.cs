/*
 * Content backed by a file path. OpenStream opens the file for reading. GetLength asks FileInfo
 * for the size only after IsReadable confirms that the path has text and the file exists, and
 * returns 0 otherwise.
 */
using System.IO;

internal sealed class FileFontSource : ContentBase {
	private readonly string path;

	public FileFontSource(string path)
		: this(path, ContentBase.DefaultSize)
	{
	}

	public FileFontSource(string path, int size)
		: base(size)
	{
		this.path = path;
	}

	public string GetPath()
	{
		return path;
	}

	public override Stream OpenStream()
	{
		return File.OpenRead(GetPath());
	}

	[BoolFlag(false)]
	public override int GetLength()
	{
		if (!IsReadable())
		{
			return 0;
		}
		FileInfo fileInfo = new FileInfo(GetPath());
		return (int)fileInfo.Length;
	}

	[BoolFlag(false)]
	public override bool IsReadable()
	{
		if (!BinaryHelpers.HasText(GetPath()))
		{
			return false;
		}
		return File.Exists(GetPath());
	}

	public override string ToString()
	{
		return StringTable.xjd(-301299055) + path + StringTable.xjd(-301353972);
	}
}
