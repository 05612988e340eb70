/*
 * Reads a whole text file into the inherited character buffer when constructed and keeps its path.
 */
using System.IO;
using System.Text;

internal sealed class FileTextSource2 : fnk
{
	protected string FilePath;

	public FileTextSource2(string path, Encoding encoding)
	{
		FilePath = path;
		LoadFile(path, encoding);
	}

	public override string GetFilePath()
	{
		return FilePath;
	}

	/// <summary>
	/// A null path leaves the buffer untouched. The buffer is sized from the file length in bytes,
	/// while the count of characters actually decoded is stored separately, so multibyte encodings
	/// may fill less than the buffer.
	/// </summary>
	public void LoadFile(string path, Encoding encoding)
	{
		if (path == null)
		{
			return;
		}
		global::System.IO.StreamReader streamReader = null;
		try
		{
			global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo(path);
			int num = (int)GetFileLength(fileInfo);
			bnyl = new char[num];
			streamReader = ((encoding != null) ? new global::System.IO.StreamReader(path, encoding) : new global::System.IO.StreamReader(path, Encoding.Default));
			bnym = streamReader.Read(bnyl, 0, bnyl.Length);
		}
		finally
		{
			if (streamReader != null)
			{
				streamReader.Close();
			}
		}
	}

	/// <summary>
	/// A missing file gives length 0, so an empty buffer is allocated before the reader is opened.
	/// </summary>
	private static long GetFileLength(global::System.IO.FileInfo fileInfo)
	{
		if (fileInfo.Exists)
		{
			return fileInfo.Length;
		}
		return 0L;
	}
}
