/*
 * Opens a read stream for a file path and reports the file's length. The existence check and the
 * length are each cached after they are first computed.
 */
using System.IO;

internal sealed class FileSource2 : StreamSource
{
	private readonly string path;

	/// <summary>
	/// 0 means not yet checked, 1 means the file existed, and 2 means the path was null or missing;
	/// once set, it is not checked again, so a file created or deleted later goes unnoticed.
	/// </summary>
	private byte existsState;

	private int cachedLength = -1;

	public FileSource2(string filePath)
	{
		path = filePath;
	}

	public string GetPath()
	{
		return path;
	}

	public override Stream GetStream()
	{
		return File.OpenRead(GetPath());
	}

	[ElementTag(false)]
	public override int __ne0ddab0aec952cb75429c38e()
	{
		if (!CanSeek())
		{
			return 0;
		}
		if (cachedLength > -1)
		{
			return cachedLength;
		}
		FileInfo fileInfo = new FileInfo(GetPath());
		// Lengths past int.MaxValue are clamped, so a 3 GB file reports 2147483647.
		int fileLength = (int)System.Math.Min(fileInfo.Length, int.MaxValue);
		cachedLength = fileLength;
		return fileLength;
	}

	[ElementTag(false)]
	public override bool CanSeek()
	{
		if (existsState != 0)
		{
			return existsState == 1;
		}
		if (GetPath() == null)
		{
			existsState = 2;
			return false;
		}
		existsState = 2;
		bool exists = File.Exists(GetPath());
		if (exists)
		{
			existsState = 1;
		}
		return existsState == 1;
	}
}
