/*
 * A file stream over a temporary or given file that can delete the file when the stream is
 * disposed. Write mode creates a new file or appends to an existing one.
 */
using System.IO;

internal sealed class TempFileStream: FileStream
{
	private bool _deleteOnDispose;

	/// <summary>
	/// Opens a new temporary file for exclusive read and write access, and always deletes it on
	/// dispose.
	/// </summary>
	public TempFileStream() :
		base(CreateTempFileName(), FileMode.Create, FileAccess.ReadWrite, FileShare.None)
	{
		_deleteOnDispose = true;
	}

	/// <summary>
	/// Path.GetTempFileName creates an empty file, so read mode opens that fresh empty file.
	/// </summary>
	public TempFileStream(OpenMode mode, bool deleteOnDispose) :
		base(CreateTempFileName(),
			mode == OpenMode.Write ? FileMode.Create : FileMode.Open,
			mode == OpenMode.Write ? FileAccess.Write : FileAccess.Read)
	{
		_deleteOnDispose = deleteOnDispose;
	}

	/// <summary>
	/// Write mode appends to an existing file or creates it if missing. Read mode needs the file to
	/// exist.
	/// </summary>
	public TempFileStream(string path, OpenMode mode, bool deleteOnDispose) :
		base(path,
			mode == OpenMode.Write ? FileMode.Append : FileMode.Open,
			mode == OpenMode.Write ? FileAccess.Write : FileAccess.Read)
	{
		_deleteOnDispose = deleteOnDispose;
	}

	public override void Write(byte[] array, int offset, int count)
	{
		base.Write(array, offset, count);
	}

	protected override void Dispose(bool flag)
	{
		// The base stream is disposed first, so the handle is closed before the delete is
		// attempted.
		base.Dispose(flag);
		if (_deleteOnDispose)
		{
			// Any failure during deletion is swallowed, so dispose never throws from here.
			try
			{
				string text = Name;
				if (text == null)
				{
					return;
				}
				File.Delete(text);
			}
			catch
			{
			}
		}
	}

	private static string CreateTempFileName()
	{
		return Path.GetTempFileName();
	}
}
