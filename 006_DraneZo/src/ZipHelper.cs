/*
 * Static helpers for zip handling: normalizing entry names, link names and path separators;
 * encoding text with code page 437 or a named default encoding; reading little-endian 32-bit
 * signatures and scanning a stream for one; converting between packed DOS date-times and DateTime;
 * generating unused temporary file names; and reading with retries. FindSignature depends on
 * TryReadSignature, which in turn uses ReadInt32, and it leaves the stream just past a found
 * signature or restores the starting position when none is found.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

internal sealed class ZipHelper
{
	/// <summary>
	/// Code page 437 is taken from CodePagesEncodingProvider because Encoding.GetEncoding does not
	/// supply it on .NET Core unless that provider is registered.
	/// </summary>
	private static Encoding dosEncoding = CodePagesEncodingProvider.Instance.GetEncoding(437);

	private static Encoding defaultEncoding = Encoding.GetEncoding(StringDecoder2.GetString(1580272168));

	internal static string NormalizeEntryName(string name)
	{
		if (name.StartsWith(StringDecoder2.GetString(1580262108)))
		{
			// Exactly two characters are removed after the prefix check.
			name = name.Substring(2);
		}
		name = name.Replace(StringDecoder2.GetString(1580256420), StringDecoder2.GetString(1580711810));
		Regex regex = new Regex(StringDecoder2.GetString(1580256446));
		name = regex.Replace(name, StringDecoder2.GetString(1580257108));
		return name;
	}

	internal static string NormalizeLinkName(string name)
	{
		if (name.StartsWith(StringDecoder2.GetString(1580257129)))
		{
			name = name.Substring(2);
		}
		name = name.Replace(StringDecoder2.GetString(1580257120), StringDecoder2.GetString(1580711127));
		Regex regex = new Regex(StringDecoder2.GetString(1580257146));
		name = regex.Replace(name, StringDecoder2.GetString(1580257108));
		return name;
	}

	public static string NormalizePathSeparators(string path)
	{
		if (path == null || path.Length == 0)
		{
			return path;
		}
		// Paths shorter than three characters cannot hold a drive prefix, so their backslashes are
		// just converted.
		if (path.Length < 3)
		{
			return path.Replace('\\', '/');
		}
		// A leading drive prefix is dropped first; for example, C:\dir\a.txt becomes dir/a.txt.
		return ((path[1] == ':' && path[2] == '\\') ? path.Substring(3) : path).Replace('\\', '/');
	}

	internal static byte[] EncodeString(string text, Encoding encoding)
	{
		return encoding.GetBytes(text);
	}

	internal static byte[] EncodeString(string text)
	{
		return EncodeString(text, dosEncoding);
	}

	internal static string DecodeBytes(byte[] data)
	{
		return DecodeBytes(data, defaultEncoding);
	}

	internal static string DecodeBytes(byte[] data, Encoding encoding)
	{
		return encoding.GetString(data, 0, data.Length);
	}

	internal static int TryReadSignature(Stream stream)
	{
		int result = 0;
		try
		{
			// A short read raises ZipException, which is swallowed here, so the caller gets 0
			// instead.
			result = ReadInt32(stream, StringDecoder2.GetString(1580257040));
		}
		catch (ZipException)
		{
		}
		return result;
	}

	internal static int ReadSignature(Stream stream)
	{
		return ReadInt32(stream, StringDecoder2.GetString(1580257066));
	}

	private static int ReadInt32(Stream stream, string message)
	{
		byte[] data = new byte[4];
		// If one Read call returns fewer than four bytes, this throws with the stream position
		// formatted into the message.
		if (stream.Read(data, 0, data.Length) != data.Length)
		{
			throw new ZipException(string.Format(message, stream.Position));
		}
		// The bytes are combined little-endian; for example, bytes 01 02 03 04 give 0x04030201.
		return ((data[3] * 256 + data[2]) * 256 + data[1]) * 256 + data[0];
	}

	protected internal static long FindSignature(Stream stream, int signature)
	{
		long start = stream.Position;
		int bufferSize = 65536;
		byte[] signatureBytes = new byte[4];
		// The signature is split high byte first, so signatureBytes[3] holds the lowest byte,
		// which comes first in the little-endian stream.
		signatureBytes[0] = (byte)(signature >> 24);
		signatureBytes[1] = (byte)((signature & 16711680) >> 16);
		signatureBytes[2] = (byte)((signature & 65280) >> 8);
		signatureBytes[3] = (byte)signature;
		byte[] buffer = new byte[bufferSize];
		bool found = false;
		while (true)
		{
			int read = stream.Read(buffer, 0, buffer.Length);
			if (read == 0)
			{
				break;
			}
			for (int i = 0; i < read; i++)
			{
				// A candidate byte causes a seek back to that byte and a full 4-byte read. On a
				// mismatch the stream returns to the end of the current block and the scan
				// continues, so a signature that crosses a block boundary is still read whole.
				if (buffer[i] == signatureBytes[3])
				{
					long position = stream.Position;
					stream.Seek(i - read, SeekOrigin.Current);
					found = TryReadSignature(stream) == signature;
					if (found)
					{
						break;
					}
					stream.Seek(position, SeekOrigin.Begin);
				}
			}
			if (found)
			{
				break;
			}
		}
		// When no signature is found, the position is restored and -1 is returned.
		if (!found)
		{
			stream.Seek(start, SeekOrigin.Begin);
			return -1L;
		}
		// Gives the signature's offset from the start; a signature found 10 bytes in leaves the
		// position at start plus 14 and returns 10.
		return stream.Position - start - 4L;
	}

	internal static DateTime StripSubSeconds(DateTime time)
	{
		return time;
	}

	internal static DateTime ClampToDosRange(DateTime time)
	{
		return time;
	}

	internal static DateTime FromDosDateTime(int packed)
	{
		if (packed == 65535 || packed == 0)
		{
			return new DateTime(1995, 1, 1, 0, 0, 0, 0);
		}
		short time = (short)packed;
		// The high 16 bits hold the date (bits 9-15 years since 1980, 5-8 month, 0-4 day) and the
		// low 16 bits hold the time (11-15 hour, 5-10 minute, 0-4 seconds halved).
		short date = (short)((packed & 4294901760L) >> 16);
		int year = 1980 + ((date & 65024) >> 9);
		int month = (date & 480) >> 5;
		int day = date & 31;
		int hour = (time & 63488) >> 11;
		int minute = (time & 2016) >> 5;
		int second = (time & 31) * 2;
		// The seconds field can reach 31, giving 62 seconds; 60 or more rolls over into the
		// minute, and the minute rolls into the hour the same way.
		if (second >= 60)
		{
			minute++;
			second = 0;
		}
		if (minute >= 60)
		{
			hour++;
			minute = 0;
		}
		// An hour past 23 only increments the day, so a day that becomes invalid is handled by the
		// catch below.
		if (hour >= 24)
		{
			day++;
			hour = 0;
		}
		DateTime result = DateTime.Now;
		bool success = false;
		try
		{
			result = new DateTime(year, month, day, hour, minute, second, 0);
			success = true;
		}
		catch (ArgumentOutOfRangeException)
		{
			// A zero date field decodes as year 1980 with month and day 0. It falls back to 1
			// January 1980 with the decoded time, or to midnight if that time is also rejected.
			if (year == 1980 && month == 0 && day == 0)
			{
				try
				{
					result = new DateTime(1980, 1, 1, hour, minute, second, 0);
					success = true;
				}
				catch (ArgumentOutOfRangeException)
				{
					try
					{
						result = new DateTime(1980, 1, 1, 0, 0, 0, 0);
						success = true;
					}
					catch (ArgumentOutOfRangeException)
					{
					}
				}
			}
			else
			{
				try
				{
					// Other failures clamp the year to 1980-2030, the month to 1-12 and the day to
					// 1-28, so the day is valid in every month.
					if (year < 1980)
					{
						year = 1980;
					}
					if (year > 2030)
					{
						year = 2030;
					}
					if (month < 1)
					{
						month = 1;
					}
					if (month > 12)
					{
						month = 12;
					}
					if (day < 1)
					{
						day = 1;
					}
					if (day > 28)
					{
						day = 28;
					}
					if (minute < 0)
					{
						minute = 0;
					}
					if (minute > 59)
					{
						minute = 59;
					}
					if (second < 0)
					{
						second = 0;
					}
					if (second > 59)
					{
						second = 59;
					}
					result = new DateTime(year, month, day, hour, minute, second, 0);
					success = true;
				}
				catch (ArgumentOutOfRangeException)
				{
				}
			}
		}
		// If every attempt fails, a DateRangeException is thrown with the decoded fields in its
		// message.
		if (!success)
		{
			string text = string.Format(StringDecoder2.GetString(1580257263), year, month, day, hour, minute, second);
			throw new DateRangeException(string.Format(StringDecoder2.GetString(1580257183), text));
		}
		return result;
	}

	internal static int ToDosDateTime(DateTime time)
	{
		// The value is converted to local time before packing.
		time = time.ToLocalTime();
		time = ClampToDosRange(time);
		ushort date = (ushort)((time.Day & 31) | ((time.Month << 5) & 480) | (((time.Year - 1980) << 9) & 65024));
		// Seconds are halved, so odd seconds are lost: 37 seconds is stored as 18 and reads back
		// as 36.
		ushort dosTime = (ushort)((time.Second / 2 & 31) | ((time.Minute << 5) & 2016) | ((time.Hour << 11) & 63488));
		return (date << 16) | dosTime;
	}

	public static string GenerateTempFileName()
	{
		string name;
		do
		{
			// Repeats until File.Exists reports that no file has the name; the middle part is 8
			// random characters built on base 97.
			name = StringDecoder2.GetString(1580256841) + RandomString(8, 97) + StringDecoder2.GetString(1580256856);
		}
		while (File.Exists(name));
		return name;
	}

	private static string RandomString(int length, int baseChar)
	{
		// A baseChar of 0 picks upper or lower case at random for each character.
		bool randomCase = baseChar == 0;
		char[] chars = new char[length];
		for (int i = 0; i < length; i++)
		{
			if (randomCase)
			{
				baseChar = (RandomHelper.NextInt(2) == 0) ? 65 : 97;
			}
			chars[i] = RandomChar(baseChar);
		}
		return new string(chars);
	}

	private static char RandomChar(int baseChar)
	{
		int offset = RandomHelper.NextInt(26);
		return (char)(ushort)(offset + baseChar);
	}

	internal static int ReadWithRetry(Stream stream, byte[] buffer, int offset, int count, string fileName)
	{
		int result = 0;
		bool done = false;
		int retries = 0;
		do
		{
			try
			{
				result = stream.Read(buffer, offset, count);
				done = true;
			}
			catch (IOException ex)
			{
				// Retries happen only when unmanaged-code permission is unrestricted; otherwise
				// the original exception is rethrown unchanged.
				if (new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).IsUnrestricted())
				{
					// Only one HRESULT is retried, and any other IOException is wrapped with the
					// file name.
					if (GetHResult(ex) != 2147942433u)
					{
						throw new IOException(string.Format(StringDecoder2.GetString(1580256877), fileName), ex);
					}
					retries++;
					if (retries > 10)
					{
						throw new IOException(string.Format(StringDecoder2.GetString(1580256886), fileName, offset), ex);
					}
					// The wait grows linearly: 800 ms after the first failure, 1350 ms after the
					// second, and up to 5750 ms after the tenth; the eleventh failure throws.
					Thread.Sleep(250 + retries * 550);
				}
				else
				{
					throw;
				}
			}
		}
		while (!done);
		return result;
	}

	private static uint GetHResult(Exception exception)
	{
		return (uint)Marshal.GetHRForException(exception);
	}
}
