/*
 * Static helpers for reading 4-byte little-endian signatures from a stream, scanning forward for a
 * given signature, packing a time into DOS-style date and time words, measuring a file and
 * normalising entry path names. ReadSignature is the core; the other readers wrap it to throw on a
 * short read or return 0 instead.
 */
using System;
using System.IO;

internal sealed class ZipHeaderReader
{
	/// <summary>
	/// If the first signature equals the first constant, the second constant is probed 12 bytes
	/// further and then 4 more. A short read stops probing and returns the last value read, 0 if
	/// the first read failed.
	/// </summary>
	internal static int ReadSignatureSkippingDescriptor(Stream stream)
	{
		int signature = 0;
		try
		{
			signature = ReadSignature(stream, StringTable.xjd(-301940736));
			if (signature == 134695760)
			{
				stream.Seek(12L, SeekOrigin.Current);
				signature = ReadSignature(stream, StringTable.xjd(-301940736));
				if (signature != 67324752)
				{
					stream.Seek(4L, SeekOrigin.Current);
					signature = ReadSignature(stream, StringTable.xjd(-301940736));
					if (signature != 67324752)
					{
						// Net offset is -24: 4+12+4+4+4 bytes read or skipped, minus the 4 of the
						// first signature.
						stream.Seek(-24L, SeekOrigin.Current);
						signature = ReadSignature(stream, StringTable.xjd(-301940736));
					}
				}
			}
		}
		catch (ProtocolException)
		{
		}
		return signature;
	}

	internal static int ReadRequiredSignature(Stream stream)
	{
		return ReadSignature(stream, StringTable.xjd(-301940610));
	}

	/// <summary>
	/// Bytes 01 02 03 04 give 0x04030201. Fewer than four bytes read throws with the stream
	/// position in the message.
	/// </summary>
	private static int ReadSignature(Stream stream, string errorFormat)
	{
		byte[] bytes = new byte[4];
		if (stream.Read(bytes, 0, bytes.Length) != bytes.Length)
		{
			throw new ProtocolException(string.Format(errorFormat, stream.Position));
		}
		return ((bytes[3] << 8 | bytes[2]) << 8 | bytes[1]) << 8 | bytes[0];
	}

	/// <summary>
	/// Scans for the signature's lowest byte, which comes first in the stream, then rereads four
	/// bytes there to confirm. On success the stream sits just past the signature and the result is
	/// its offset from the start, e.g. 10 when it begins 10 bytes in; otherwise the position is
	/// restored and -1 returned.
	/// </summary>
	internal static long SeekToSignature(Stream stream, int signature)
	{
		long start = stream.Position;
		byte[] pattern = new byte[4]
		{
			(byte)(signature >> 24),
			(byte)((signature & 0xFF0000) >> 16),
			(byte)((signature & 0xFF00) >> 8),
			(byte)signature
		};
		int count = Math.Min((int)(stream.Length - start), 65536);
		byte[] buffer = new byte[(count > 0) ? count : 65536];
		count = 0;
		bool found = false;
		do
		{
			count = stream.Read(buffer, 0, buffer.Length);
			if (count == 0)
			{
				break;
			}
			for (int i = 0; i < count; i++)
			{
				if (buffer[i] != pattern[3])
				{
					continue;
				}
				long resumePosition = stream.Position;
				// Moves back from the chunk's end to index i; on a mismatch the chunk's end is
				// restored and the scan continues.
				stream.Seek(i - count, SeekOrigin.Current);
				found = TryReadSignature(stream) == signature;
				if (!found)
				{
					stream.Seek(resumePosition, SeekOrigin.Begin);
					continue;
				}
				break;
			}
		}
		while (!found);
		if (!found)
		{
			stream.Seek(start, SeekOrigin.Begin);
			return -1L;
		}
		return stream.Position - start - 4;
	}

	/// <summary>
	/// Date fills the high 16 bits (day, month, years since 1980), time the low 16 (seconds/2,
	/// minute, hour); e.g. 14:30:10 gives 14&lt;&lt;11 | 30&lt;&lt;5 | 5 = 29637.
	/// </summary>
	internal static int ToDosTime(DateTime time)
	{
		DateTime localTime = time.ToLocalTime();
		ushort datePart = (ushort)((((localTime.Day & 0x1F) | ((localTime.Month << 5) & 0x1E0)) | ((localTime.Year - 1980 << 9) & 0xFE00)) & 0xFFFF);
		ushort timePart = (ushort)((((localTime.Second / 2 & 0x1F) | ((localTime.Minute << 5) & 0x7E0)) | ((localTime.Hour << 11) & 0xF800)) & 0xFFFF);
		return (int)(((uint)((int)datePart << 16)) | (uint)timePart);
	}

	/// <summary>
	/// Read, write and delete sharing let a file already open elsewhere still be measured.
	/// </summary>
	public static long GetFileLength(string path)
	{
		if (!File.Exists(path))
		{
			throw new FileNotFoundException(path);
		}
		long length = 0L;
		FileShare share = FileShare.ReadWrite;
		share |= FileShare.Delete;
		using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Read, share))
		{
			length = fileStream.Length;
		}
		return length;
	}

	/// <summary>
	/// Null or empty passes through. A drive prefix such as C:\ is cut and backslashes become
	/// slashes, so C:\dir\a.txt gives dir/a.txt before leading characters are dropped one at a time
	/// while a fixed prefix matches.
	/// </summary>
	public static string NormalizeEntryName(string path)
	{
		string name = path;
		if (string.IsNullOrEmpty(name))
		{
			return name;
		}
		if (name.Length >= 3 && name[1] == ':' && name[2] == '\\')
		{
			name = name.Substring(3);
		}
		name = name.Replace('\\', '/');
		while (name.StartsWith(StringTable.xjd(-301357307)))
		{
			name = name.Substring(1);
		}
		return name;
	}

	/// <summary>
	/// Returns 0 instead of throwing when fewer than four bytes remain.
	/// </summary>
	internal static int TryReadSignature(Stream stream)
	{
		int signature = 0;
		try
		{
			signature = ReadSignature(stream, StringTable.xjd(-301940736));
		}
		catch (ProtocolException)
		{
		}
		return signature;
	}

	public ZipHeaderReader()
	{
	}
}
