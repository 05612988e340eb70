/*
 * Three helpers live here. AssemblyResources keeps per-instance and static resource state, but
 * every method body except the current-instance accessors hands its arguments to AssemblyStore's
 * invoker under a string key and casts whatever comes back. BinaryStreamReader reads big-endian
 * integers, fixed-point numbers, dates and strings from a stream it gets from a ResourcePackage.
 * It closes that stream on dispose only when the package says it owns it. ArrayUtils holds
 * stateless array comparison, search, copy and formatting helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

internal sealed class AssemblyResources
{
	/// <summary>
	/// Immutable key/value pair; both fields are set once in the constructor and are readonly
	/// afterwards.
	/// </summary>
	internal struct StringPair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal StringPair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private bool loaded;

	internal static bool Enabled;

	internal static readonly Dictionary<string, RequestInfo> Registry;

	internal string[] Items;

	internal string Text;

	internal DateTime StartDate;

	internal DateTime EndDate;

	internal ResourceMetadata Metadata;

	private static AssemblyResources current;

	internal static ResourceTable<string> PrimaryTable;

	internal static ResourceTable<string> SecondaryTable;

	private static ResourceTable<string> textTable;

	internal static readonly StringPair[] Pairs;

	/// <summary>
	/// The static constructor forwards to the invoker with a null argument list, so it runs once,
	/// before the first use of any static member or instance of this type.
	/// </summary>
	static AssemblyResources()
	{
		AssemblyStore.GetInvoker().Run(AssemblyStore.GetStream(), "J5]<A=&r<p", null);
	}

	/// <summary>
	/// Instance overloads put this as the first element of the argument array, followed by their
	/// own parameters in declaration order. Static members pass only their parameters, or null when
	/// they have none.
	/// </summary>
	internal void Execute(string name, Assembly assembly, bool searchFiles)
	{
		AssemblyStore.GetInvoker().Run(AssemblyStore.GetStream(), "6rQrZ=&r<m", new object[] { this, name, assembly, searchFiles });
	}

	internal void Execute(string name, Assembly assembly)
	{
		AssemblyStore.GetInvoker().Run(AssemblyStore.GetStream(), "RT!'[=&r=C", new object[] { this, name, assembly });
	}

	internal static void Initialize()
	{
		AssemblyStore.GetInvoker().Run(AssemblyStore.GetStream(), "Q;^XW=&r<l", null);
	}

	private static Stream FindStream(string name, Assembly assembly)
	{
		// The invoker returns object, so each value-returning member casts it. If the invoker
		// returns a different type, the cast throws InvalidCastException.
		return (Stream)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "RT!'[=&r<,", new object[] { name, assembly });
	}

	internal void Execute(Stream stream)
	{
		AssemblyStore.GetInvoker().Run(AssemblyStore.GetStream(), "X]&(n=&r<.", new object[] { this, stream });
	}

	internal static ResourceMetadata LoadMetadata()
	{
		return (ResourceMetadata)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "[Sp%\"=&r>;", null);
	}

	internal static ResourceMetadata LoadDefaultMetadata()
	{
		return (ResourceMetadata)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "!E2il=&r>=", null);
	}

	internal bool Validate(Stream stream)
	{
		return (bool)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "lr-bX=&r>F", new object[] { this, stream });
	}

	internal static string ResolvePath(string path)
	{
		return (string)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "iDWTM=&r?\"", new object[] { path });
	}

	internal static bool Matches(string first, string second)
	{
		return (bool)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "+]D67=&r?#", new object[] { first, second });
	}

	internal static bool Matches(string first, string second, ResourceOptions options)
	{
		return (bool)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "G#M77=&r>\\", new object[] { first, second, options });
	}

	internal static bool Matches(byte[] first, byte[] second, string name)
	{
		return (bool)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "fMbXD=&r=d", new object[] { first, second, name });
	}

	private static Stream OpenStream(string name, Assembly assembly, bool searchFiles)
	{
		return (Stream)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "&5uG&=&r=n", new object[] { name, assembly, searchFiles });
	}

	private static string ReadText(string name, Assembly assembly)
	{
		return (string)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "bu7J9=&r=i", new object[] { name, assembly });
	}

	private static string GetSuffix(Assembly assembly)
	{
		return (string)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "5Z:NV=&r=j", new object[] { assembly });
	}

	private static Stream OpenResource(Assembly assembly, string name)
	{
		return (Stream)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "$r^#\"=&r=j", new object[] { assembly, name });
	}

	private static Stream OpenFile(string path)
	{
		return (Stream)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "IoB3@=&r=S", new object[] { path });
	}

	internal static ResourceTable<string> LoadTextTable(string name, ResourceOptions options)
	{
		return (ResourceTable<string>)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "@oH6$=&r=T", new object[] { name, options });
	}

	private static XmlNodeList SelectNodes(string xml)
	{
		return (XmlNodeList)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "X]&(n=&r>.", new object[] { xml });
	}

	internal static ResourceOptions LoadConfig(string path)
	{
		return (ResourceOptions)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "ku1GU=&r>0", new object[] { path });
	}

	private static bool DirectoryExists(string path)
	{
		return (bool)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "+&c$5=&r>+", new object[] { path });
	}

	private static bool RootExists(string path)
	{
		return (bool)AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetStream(), "X]&(n=&r>,", new object[] { path });
	}

	/// <summary>
	/// current is a plain static field that SetCurrent overwrites. Reading and writing it takes no
	/// lock, so threads sharing it must coordinate among themselves.
	/// </summary>
	internal static AssemblyResources GetCurrent()
	{
		return current;
	}

	internal static void SetCurrent(AssemblyResources value)
	{
		current = value;
	}
}

/// <summary>
/// Every multi-byte read takes the most significant byte first. Each read advances the underlying
/// stream, so the order of calls must match the layout of the data being read.
/// </summary>
internal sealed class BinaryStreamReader : IDisposable
{
	private Stream stream;

	private ResourcePackage package;

	/// <summary>
	/// The stream is opened immediately and kept for the reader's lifetime. The package reference
	/// is kept so Dispose can ask whether the stream is owned.
	/// </summary>
	public BinaryStreamReader(ResourcePackage package)
	{
		stream = package.OpenStream();
		this.package = package;
	}

	public long GetPosition()
	{
		long position = stream.Position;
		return position;
	}

	public long GetLength()
	{
		long length = stream.Length;
		return length;
	}

	/// <summary>
	/// True once position &gt;= length. For example, with length 10 the reader is at the end at
	/// position 10 but not at position 9.
	/// </summary>
	public bool IsAtEnd()
	{
		return GetPosition() > GetLength() - 1L;
	}

	public void SeekTo(long offset)
	{
		stream.Seek(offset, SeekOrigin.Begin);
	}

	public byte ReadByteOrThrow()
	{
		int num = stream.ReadByte();
		if (num == -1)
		{
			throw new EndOfStreamException();
		}
		return (byte)num;
	}

	public sbyte ReadSByte()
	{
		int num = stream.ReadByte();
		if (num == -1)
		{
			throw new EndOfStreamException();
		}
		return (sbyte)num;
	}

	public byte[] ReadBytes(int count)
	{
		byte[] array = new byte[count];
		ReadBytes(count, array, 0);
		return array;
	}

	/// <summary>
	/// A single Read call must return all count bytes. A shorter read throws EndOfStreamException,
	/// even if the stream could supply the rest on a later call.
	/// </summary>
	public void ReadBytes(int count, byte[] buffer, int offset)
	{
		int num = stream.Read(buffer, offset, count);
		if (num < count)
		{
			throw new EndOfStreamException();
		}
	}

	public string ReadAscii(int count)
	{
		byte[] array = new byte[count];
		int num = stream.Read(array, 0, count);
		if (num == 0 || num < count)
		{
			throw new EndOfStreamException();
		}
		return Encoding.ASCII.GetString(array);
	}

	public string ReadString(int count, string encodingName)
	{
		return ReadString(count, encodingName, false);
	}

	/// <summary>
	/// With count 0 nothing is read and an empty string results. With allowShort, a short read
	/// leaves the tail of the buffer as zero bytes instead of throwing.
	/// </summary>
	public string ReadString(int count, string encodingName, bool allowShort)
	{
		byte[] array = new byte[count];
		if (count != 0)
		{
			int num = stream.Read(array, 0, count);
			if (!allowShort && (num == 0 || num < count))
			{
				throw new EndOfStreamException();
			}
		}
		string result;
		// Only for the encoding named by this table entry are zero bytes removed before decoding.
		// Only the first num2 kept bytes are passed to the decoder.
		if (encodingName == StringTable.Get(-702530389))
		{
			byte[] array2 = new byte[count];
			int num2 = 0;
			byte[] array3 = array;
			foreach (byte b in array3)
			{
				if (b != 0)
				{
					array2[num2++] = b;
				}
			}
			result = Encoding.GetEncoding(encodingName).GetString(array2, 0, num2);
		}
		else
		{
			result = Encoding.GetEncoding(encodingName).GetString(array);
		}
		return result;
	}

	public DateTime ReadDate()
	{
		return ReadDate(false);
	}

	/// <summary>
	/// The value is a signed count of seconds added to 1 January 1904. If the sum falls outside
	/// DateTime's range, lenient mode returns 1904-01-01 unchanged and strict mode rethrows.
	/// </summary>
	public DateTime ReadDate(bool lenient)
	{
		long seconds = ReadInt64();
		DateTime dateTime = new DateTime(1904, 1, 1);
		try
		{
			dateTime = dateTime.AddSeconds(seconds);
		}
		catch (ArgumentOutOfRangeException)
		{
			if (!lenient)
			{
				throw;
			}
		}
		return dateTime;
	}

	public float ReadFixed32()
	{
		// A signed 16-bit integer part plus an unsigned 16-bit fraction over 65536. For example,
		// 0x0001 then 0x8000 gives 1 + 32768/65536 = 1.5.
		return (float)ReadInt16() + (float)ReadUInt16() / 65536f;
	}

	public ushort ReadUShort()
	{
		return ReadUInt16();
	}

	public short ReadShort()
	{
		return ReadInt16();
	}

	/// <summary>
	/// Bytes 128 to 255 become negative values, so 200 reads as 200 - 256 = -56.
	/// </summary>
	public sbyte ReadInt8()
	{
		byte b = ReadUInt8();
		if (b >= 127)
		{
			return (sbyte)(b - 256);
		}
		return (sbyte)b;
	}

	/// <summary>
	/// The arithmetic shift keeps the sign in the integer part and the low 14 bits are the
	/// fraction. 0x7000 (28672) gives 1 + 12288/16384 = 1.75, and 0xC000 (-16384) gives -1 + 0 =
	/// -1.0.
	/// </summary>
	public double ReadF2Dot14()
	{
		short num = ReadInt16();
		return (double)(num >> 14) + (double)(num & 0x3FFF) / 16384.0;
	}

	/// <summary>
	/// Six fractional bits, so a raw 256 reads as 256/64 = 4.0.
	/// </summary>
	public double ReadFixed()
	{
		int num = ReadInt32();
		return (double)num / 64.0;
	}

	/// <summary>
	/// Reinterprets the unsigned bits, so 0xFFFE becomes -2.
	/// </summary>
	public short ReadInt16()
	{
		return (short)ReadUInt16();
	}

	public int ReadInt32()
	{
		return (int)ReadUInt32();
	}

	public long ReadInt64()
	{
		byte[] array = new byte[8];
		int num = stream.Read(array, 0, 8);
		if (num == 0 || num < 8)
		{
			throw new EndOfStreamException();
		}
		// Bytes are shifted into place most significant first, so the bytes 00 00 00 00 00 00 01
		// 00 give 256.
		return ((long)array[0] << 56) + ((long)array[1] << 48) + ((long)array[2] << 40) + ((long)array[3] << 32) + ((long)array[4] << 24) + ((long)array[5] << 16) + ((long)array[6] << 8) + array[7];
	}

	public byte ReadUInt8()
	{
		int num = stream.ReadByte();
		if (num < 0)
		{
			throw new EndOfStreamException();
		}
		return (byte)num;
	}

	public ushort ReadUInt16()
	{
		int num = stream.ReadByte();
		if (num == -1)
		{
			throw new EndOfStreamException();
		}
		int num2 = stream.ReadByte();
		if (num2 == -1)
		{
			throw new EndOfStreamException();
		}
		return (ushort)((num << 8) + num2);
	}

	public uint ReadUInt32()
	{
		byte[] array = new byte[4];
		int num = stream.Read(array, 0, 4);
		if (num == 0 || num < 4)
		{
			throw new EndOfStreamException();
		}
		// Shifting array[0] by 24 can give a negative int, but the cast to uint keeps the same
		// bits, so 0xFF000000 comes out as 4278190080.
		return (uint)((array[0] << 24) + (array[1] << 16) + (array[2] << 8) + array[3]);
	}

	/// <summary>
	/// A stream the package does not own is left open for its owner to close.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (package.OwnsStream())
		{
			stream.Close();
		}
	}

	/// <summary>
	/// Consumes 12 bytes: one 32-bit value then four 16-bit values, passed to FileHeader in read
	/// order.
	/// </summary>
	public FileHeader ReadHeader()
	{
		uint @int = ReadUInt32();
		ushort int2 = ReadUInt16();
		ushort int3 = ReadUInt16();
		ushort int4 = ReadUInt16();
		ushort int5 = ReadUInt16();
		return new FileHeader(@int, int2, int3, int4, int5);
	}
}

[DebuggerStepThrough]
internal static class ArrayUtils
{
	public static readonly byte[] Empty = new byte[0];

	/// <summary>
	/// A null argument throws NullReferenceException when Length is read. The arrays are equal only
	/// when their lengths and every element match.
	/// </summary>
	public static bool ContentEquals(char[] first, char[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool ContentEquals(byte[] first, byte[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool ContentEquals(int[] first, int[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Uses !=, so any NaN element makes the arrays unequal, even against itself.
	/// </summary>
	public static bool ContentEquals(float[] first, float[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static string ToHex(byte[] data)
	{
		if (data == null)
		{
			return StringTable.Get(-702520956);
		}
		return ToHex(data, 0, data.Length);
	}

	/// <summary>
	/// Appends one formatted piece per byte from offset for count bytes. A count of zero or less
	/// yields an empty string.
	/// </summary>
	public static string ToHex(byte[] data, int offset, int count)
	{
		if (data == null)
		{
			return StringTable.Get(-702520956);
		}
		StringBuilder stringBuilder = new();
		while (count > 0)
		{
			stringBuilder.AppendFormat(StringTable.Get(-702520929), data[offset]);
			offset++;
			count--;
		}
		return stringBuilder.ToString();
	}

	public static string ToDisplayString(float[] values)
	{
		StringBuilder stringBuilder = new(values.Length * 10);
		stringBuilder.Append('[');
		bool flag = true;
		float[] array = values;
		foreach (float num in array)
		{
			if (!flag)
			{
				stringBuilder.Append(StringTable.Get(-702307961));
			}
			else
			{
				flag = false;
			}
			stringBuilder.Append(num);
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns the index of the match, or the bitwise complement of the insertion point when there
	/// is none. For [2,5,9] with value 6, low moves to 2 and high to 1, so the result is ~2 = -3.
	/// </summary>
	public static int BinarySearch(int[] array, int start, int length, int value)
	{
		int num = start;
		int num2 = start + length - 1;
		while (num <= num2)
		{
			int num3 = ((num + num2) >> 1);
			int num4 = array[num3];
			switch (num4.CompareTo(value))
			{
			case 1:
				num2 = num3 - 1;
				continue;
			case -1:
				num = num3 + 1;
				continue;
			case 0:
				return num3;
			}
		}
		return ~num;
	}

	public static void Fill(byte[] array, byte value, int offset, int count)
	{
		for (int i = 0; i < count; i++)
		{
			array[i + offset] = value;
		}
	}

	/// <summary>
	/// Neither length is checked. A count larger than either array throws IndexOutOfRangeException.
	/// </summary>
	public static bool PrefixEquals(byte[] first, byte[] second, int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The shared prefix is compared first, so a differing element is reported before a length
	/// mismatch. Each failure throws InvalidOperationException with a formatted message.
	/// </summary>
	public static void AssertEqual(char[] expected, char[] actual)
	{
		int num = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < num; i++)
		{
			if (expected[i] != actual[i])
			{
				string message = string.Format(StringTable.Get(-702520979), i, expected[i], actual[i]);
				throw new InvalidOperationException(message);
			}
		}
		if (expected.Length != actual.Length)
		{
			string message2 = string.Format(StringTable.Get(-702521056), expected.Length, actual.Length);
			throw new InvalidOperationException(message2);
		}
	}

	public static void AssertEqual(byte[] expected, byte[] actual)
	{
		int num = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < num; i++)
		{
			if (expected[i] != actual[i])
			{
				string message = string.Format(StringTable.Get(-702520979), i, expected[i], actual[i]);
				throw new InvalidOperationException(message);
			}
		}
		if (expected.Length != actual.Length)
		{
			string message2 = string.Format(StringTable.Get(-702521056), expected.Length, actual.Length);
			throw new InvalidOperationException(message2);
		}
	}

	public static void AssertEqual(short[] expected, short[] actual)
	{
		int num = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < num; i++)
		{
			if (expected[i] != actual[i])
			{
				string message = string.Format(StringTable.Get(-702520979), i, expected[i], actual[i]);
				throw new InvalidOperationException(message);
			}
		}
		if (expected.Length != actual.Length)
		{
			string message2 = string.Format(StringTable.Get(-702521056), expected.Length, actual.Length);
			throw new InvalidOperationException(message2);
		}
	}

	/// <summary>
	/// An element fails only when the absolute difference exceeds tolerance. A difference exactly
	/// equal to tolerance passes.
	/// </summary>
	public static void AssertEqual(float[] expected, float[] actual, float tolerance)
	{
		int num = Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < num; i++)
		{
			if (Math.Abs(expected[i] - actual[i]) > tolerance)
			{
				string message = string.Format(StringTable.Get(-702521072), i, expected[i], actual[i], tolerance);
				throw new InvalidOperationException(message);
			}
		}
		if (expected.Length != actual.Length)
		{
			string message2 = string.Format(StringTable.Get(-702521056), expected.Length, actual.Length);
			throw new InvalidOperationException(message2);
		}
	}

	/// <summary>
	/// A length mismatch throws before any element is compared. Element differences are only
	/// written through Debug.WriteLine, which is compiled away in builds without DEBUG.
	/// </summary>
	public static void LogDifferences(byte[] expected, byte[] actual)
	{
		if (expected.Length != actual.Length)
		{
			string message = string.Format(StringTable.Get(-702521056), expected.Length, actual.Length);
			throw new InvalidOperationException(message);
		}
		for (int i = 0; i < expected.Length; i++)
		{
			if (expected[i] != actual[i])
			{
				Debug.WriteLine(string.Format(StringTable.Get(-702520666), i, expected[i], actual[i]));
			}
		}
	}

	/// <summary>
	/// The result always has the requested length. For example, a 3-byte source with length 5
	/// copies 3 bytes and leaves the last 2 as zero.
	/// </summary>
	public static byte[] CopyPrefix(byte[] source, int length)
	{
		byte[] array = new byte[length];
		if (length > source.Length)
		{
			length = source.Length;
		}
		Array.Copy(source, array, length);
		return array;
	}

	/// <summary>
	/// Copies by index into a new array sized from Count, so the result does not follow later
	/// changes to the list.
	/// </summary>
	public static int[] ToArray(IList<int> list)
	{
		int[] array = new int[list.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = list[i];
		}
		return array;
	}
}
