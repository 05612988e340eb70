/*
 * Static helpers that open a path as a readable stream, copy one stream into another in 4096-byte
 * chunks, and read a stream or file into a byte array.
 */
using System;
using System.IO;
using Aspose.Cells;

internal sealed class StreamUtilities
{
	public StreamUtilities()
	{
	}

	/// <summary>
	/// Returns null for a null or empty path. A stream from ResourceLoader3.bmww is kept only when
	/// no file exists at the path rewritten by PathHelper.avxb; otherwise it is closed and the file
	/// stream returned instead.
	/// </summary>
	public static Stream OpenFile(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		Stream result = null;
		if (FormulaParser5.ltm(path))
		{
			result = ResourceLoader3.bmww(path);
		}
		path = PathHelper.avxb(path);
		if (File.Exists(path))
		{
			if (result != null)
			{
				result.Close();
			}
			result = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}
		return result;
	}

	public static void CloseStream(Stream stream)
	{
		stream.Close();
	}

	/// <summary>
	/// Copies from the current position of inStream until Read returns 0; neither stream is
	/// rewound, flushed or closed.
	/// </summary>
	public static void CopyStream(Stream inStream, Stream outStream)
	{
		if (inStream == null)
		{
			throw new ArgumentNullException("inStream");
		}
		if (outStream == null)
		{
			throw new ArgumentNullException("outStream");
		}
		byte[] buffer = new byte[4096];
		int num;
		while ((num = inStream.Read(buffer, 0, buffer.Length)) > 0)
		{
			outStream.Write(buffer, 0, num);
		}
	}

	internal static byte[] ReadStreamBytes(Stream stream, bool closeStream)
	{
		int num = (int)stream.Length;
		if (num < 0)
		{
			return null;
		}
		byte[] array;
		// A reported length of 0 falls back to reading in chunks until Read returns 0.
		if (num == 0)
		{
			if (stream.CanSeek)
			{
				stream.Position = 0L;
			}
			array = new byte[4096];
			MemoryStream memoryStream = new MemoryStream();
			int num2;
			while ((num2 = stream.Read(array, 0, array.Length)) > 0)
			{
				memoryStream.Write(array, 0, num2);
			}
			return memoryStream.ToArray();
		}
		array = new byte[num];
		if (stream.CanSeek)
		{
			stream.Position = 0L;
		}
		// A single Read call may return fewer than num bytes, so reading repeats until num bytes
		// arrive or the stream ends.
		int read = 0;
		int count;
		while (read < num && (count = stream.Read(array, read, num - read)) > 0)
		{
			read += count;
		}
		if (closeStream)
		{
			stream.Close();
		}
		return array;
	}

	internal static byte[] ReadFileBytes(string text)
	{
		byte[] array;
		using (FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read, FileShare.Read))
		{
			array = new byte[fileStream.Length];
			fileStream.Read(array, 0, array.Length);
		}
		return array;
	}

	/// <summary>
	/// Reads source from its current position to the end; the returned stream is left positioned
	/// after the copied data, and source stays open.
	/// </summary>
	public static Stream CopyToMemory(Stream source)
	{
		MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream(4096);
		byte[] buffer = new byte[4096];
		int num;
		while ((num = source.Read(buffer, 0, buffer.Length)) > 0)
		{
			memoryStream.Write(buffer, 0, num);
		}
		return memoryStream;
	}
}
