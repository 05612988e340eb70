/*
 * Stream helpers that open a file for reading, copy one stream into another, and load a whole
 * stream or file into a byte array.
 */
using System.IO;

internal sealed class FileReader
{
	public FileReader()
	{
	}

	public static Stream OpenStream(string path)
	{
		// A null, empty or nonexistent path yields null instead of throwing. The file opens with
		// ReadWrite sharing, so others may keep it open for writing.
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		Stream result = null;
		if (File.Exists(path))
		{
			result = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}
		return result;
	}

	public static void CopyStream(Stream source, Stream target)
	{
		if (source == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(-231307323));
		}
		if (target == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(-231307304));
		}
		// Copies in 4096-byte chunks from each stream's current position until Read returns 0.
		byte[] buffer = new byte[4096];
		while (true)
		{
			int read = source.Read(buffer, 0, buffer.Length);
			if (read <= 0)
			{
				break;
			}
			target.Write(buffer, 0, read);
		}
	}

	internal static byte[] ReadStreamBytes(Stream stream, bool close)
	{
		int length = (int)stream.Length;
		byte[] buffer = null;
		// A zero Length takes the chunked route into a MemoryStream. Otherwise the stream is
		// rewound when it can seek and is read in one call sized to its Length.
		if (length == 0)
		{
			if (stream.CanSeek)
			{
				stream.Position = 0L;
			}
			buffer = new byte[4096];
			MemoryStream memoryStream = new MemoryStream();
			while (true)
			{
				int read = stream.Read(buffer, 0, buffer.Length);
				if (read <= 0)
				{
					break;
				}
				memoryStream.Write(buffer, 0, read);
			}
			if (close)
			{
				stream.Close();
			}
			return memoryStream.ToArray();
		}
		buffer = new byte[length];
		if (stream.CanSeek)
		{
			stream.Position = 0L;
		}
		stream.Read(buffer, 0, length);
		if (close)
		{
			stream.Close();
		}
		return buffer;
	}

	internal static byte[] ReadFileBytes(string path)
	{
		FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
		byte[] result;
		try
		{
			byte[] buffer = new byte[(int)fileStream.Length];
			fileStream.Read(buffer, 0, buffer.Length);
			result = buffer;
		}
		finally
		{
			fileStream.Dispose();
		}
		return result;
	}
}
