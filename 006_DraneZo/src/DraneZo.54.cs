/*
 * Three unrelated helpers live here. StateTable keeps a dense map from small integer keys to
 * integer values, fills it from a host's state accessor, and saves it after each change as
 * Flate-encoded 16-bit pairs in a dictionary resource, which it creates on the first save.
 * PackedPixelReader reads an image's samples one channel at a time from a decoder over its stream,
 * and drops row padding at the end of each row. RuntimeBridge sends almost every call through the
 * shared Exporter instance, passing a string identifier and an argument array.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class StateTable
{
	/// <summary>
	/// Highest key set so far. SetValue adds zero entries up to it, so Serialize can write every
	/// key from 0 to maxKey as one dense array.
	/// </summary>
	private int maxKey;

	private readonly Dictionary<int, int> values = new Dictionary<int, int>();

	/// <summary>
	/// Set only by the string constructor. When set, GetValue and FindKey return their argument,
	/// the checks return true, and ApplyFromSource, Refresh and Assign do nothing.
	/// </summary>
	private bool bypassed;

	private IStateHost host;

	private IDictionaryResource resource;

	/// <summary>
	/// While true, Save returns at once. This lets a batch of SetValue calls end in a single write
	/// instead of one write per key.
	/// </summary>
	private bool suspended;

	public StateTable(IStateHost host)
	{
		this.host = host;
	}

	public StateTable(IDictionaryResource resource, IStateHost host)
	{
		this.host = host;
		this.resource = resource;
		// Load suspends saving while it reads, so rebuilding the table does not write it back once
		// per key.
		Load(this.resource);
	}

	public StateTable(string name, IStateHost host)
	{
		this.host = host;
		bypassed = true;
	}

	public int GetValue(int key)
	{
		if (bypassed)
		{
			return key;
		}
		if (values.ContainsKey(key))
		{
			return values[key];
		}
		// A missing key reads as 0, the same as a key stored with value 0.
		return 0;
	}

	public bool AreAllSet(ITextFragment fragment)
	{
		if (bypassed)
		{
			return true;
		}
		// If the host's writer is not an IStateAccessor, this overload returns true. The
		// ICollection overload returns false in that case.
		object writer = host.__n23b13b7ec65c9cf24d7a170c();
		if (writer is IStateAccessor)
		{
			foreach (int key in ((IStateAccessor)writer).dejz(fragment))
			{
				// A key counts as unset when it is absent or its value is 0.
				if (!values.ContainsKey(key) || values[key] == 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	public bool AreAllSet(ICollection<int> keys)
	{
		if (bypassed)
		{
			return true;
		}
		object writer = host.__n23b13b7ec65c9cf24d7a170c();
		if (writer is IStateAccessor)
		{
			using IEnumerator<int> enumerator = keys.GetEnumerator();
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				// Key 0 is skipped, so it never makes the check fail.
				if (current == 0)
				{
					continue;
				}
				if (!values.ContainsKey(current) || values[current] == 0)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public bool IsSet(int key)
	{
		if (bypassed)
		{
			return true;
		}
		if (host.__n23b13b7ec65c9cf24d7a170c() is IStateAccessor && (!values.ContainsKey(key) || values[key] == 0))
		{
			return false;
		}
		return true;
	}

	public void ApplyFromSource(ITextFragment fragment)
	{
		if (bypassed)
		{
			return;
		}
		try
		{
			// Suspending during the loop turns the SetValue calls into a single Save at the end.
			// The finally block clears the flag even if the accessor throws, but the final Save
			// runs only when no exception occurred.
			suspended = true;
			object writer = host.__n23b13b7ec65c9cf24d7a170c();
			if (writer is IStateAccessor accessor)
			{
				int[] keys = accessor.dejz(fragment);
				IStateValue[] stateValues = accessor.__n56daf4af4a9f7e707f2770fe(fragment);
				for (int i = 0; i < keys.Length; i++)
				{
					// Keys and values are paired by index. A key with no matching value, or with a
					// value that is not an IStateNumber, is skipped, and the number is cast to
					// int.
					if (i < stateValues.Length && stateValues[i] is IStateNumber number)
					{
						SetValue(keys[i], (int)number.eyrz());
					}
				}
			}
		}
		finally
		{
			suspended = false;
		}
		Save();
	}

	/// <summary>
	/// Same pairing as ApplyFromSource, but saving is not suspended, so each SetValue call saves on
	/// its own.
	/// </summary>
	public void Refresh(ITextFragment fragment)
	{
		if (!bypassed)
		{
			object writer = host.__n23b13b7ec65c9cf24d7a170c();
			if (writer is IStateAccessor accessor)
			{
				int[] keys = accessor.dejz(fragment);
				IStateValue[] stateValues = accessor.__n56daf4af4a9f7e707f2770fe(fragment);
				for (int i = 0; i < keys.Length; i++)
				{
					if (i < stateValues.Length && stateValues[i] is IStateNumber number)
					{
						SetValue(keys[i], (int)number.eyrz());
					}
				}
			}
		}
	}

	public void Assign(int key, IStateValue value)
	{
		if (!bypassed && host.__n23b13b7ec65c9cf24d7a170c() is IStateAccessor && value is IStateNumber number)
		{
			SetValue(key, (int)number.eyrz());
		}
	}

	/// <summary>
	/// Example: from an empty table, SetValue(3, 7) adds keys 1, 2 and 3 with value 0, sets key 3
	/// to 7 and makes maxKey 3. Key 0 stays absent but still serializes as 0.
	/// </summary>
	public void SetValue(int key, int value)
	{
		if (key > maxKey)
		{
			for (int i = maxKey + 1; i <= key; i++)
			{
				if (!values.ContainsKey(i))
				{
					values.Add(i, 0);
				}
			}
			maxKey = key;
		}
		values[key] = value;
		Save();
	}

	public IDictionaryResource Commit()
	{
		Save();
		return resource;
	}

	public bool IsBypassed()
	{
		return bypassed;
	}

	public IStateHost GetHost()
	{
		return host;
	}

	/// <summary>
	/// Returns the first key holding the value, in dictionary enumeration order. A miss returns 0,
	/// which looks the same as a match on key 0.
	/// </summary>
	public uint FindKey(int value)
	{
		if (bypassed)
		{
			return (uint)value;
		}
		foreach (int current in values.Keys)
		{
			if (values[current] == value)
			{
				return (uint)current;
			}
		}
		return 0u;
	}

	public void Flush()
	{
		Save();
	}

	public void Suspend()
	{
		suspended = true;
	}

	public void Resume()
	{
		suspended = false;
	}

	/// <summary>
	/// The first save with no resource builds one from the raw bytes. Later saves Flate-encode the
	/// bytes and write them into the existing resource's stream.
	/// </summary>
	private void Save()
	{
		if (suspended)
		{
			return;
		}
		byte[] data = Serialize();
		if (resource == null)
		{
			resource = CreateResource(data);
			return;
		}
		byte[] encoded = CodecFactory.fdgl(EncodingKind.Flate).__nb1ac021e456438121b7074ea(data, Array.Empty<object>());
		resource.__nd2a5a4afc292e38fd66fdac5().__nc039e1cedf815ecaa6522cea(CodecKindMap.dgni(EncodingKind.Flate), resource, new MemoryStream(encoded));
	}

	private byte[] Serialize()
	{
		using MemoryStream memoryStream = new MemoryStream();
		using BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
		for (int i = 0; i <= maxKey; i++)
		{
			int value = GetValue(i);
			// Only the low 16 bits are kept, high byte first. For example, 0x1234 gives 12 34,
			// while 70000 (0x11170) gives 11 70 and reads back as 4464.
			byte high = (byte)(value >> 8);
			byte low = (byte)value;
			binaryWriter.Write(high);
			binaryWriter.Write(low);
		}
		// MemoryStream.ToArray still returns the contents after the stream is disposed.
		memoryStream.Dispose();
		return memoryStream.ToArray();
	}

	private IDictionaryResource CreateResource(byte[] data)
	{
		// Casts the host to IContentNode2, so a host of another type throws here.
		resource = ContentWriterFactory.bntd((IContentNode2)host, EncodingKind.Flate, data);
		ContentWriterFactory.bnsw((IContentNode2)host, host.GetKind().__n1447e44da045b0edf28ff3ec(), 0, (IPage)resource);
		return resource;
	}

	/// <summary>
	/// Reads byte pairs in order as keys 0, 1, 2 and so on. A trailing odd byte becomes a high byte
	/// with low byte 0. For example, bytes 01 02 05 give key 0 = 258 and key 1 = 1280.
	/// </summary>
	private void Load(IDictionaryResource source)
	{
		suspended = true;
		try
		{
			using IPackageStream package = source.__nd2a5a4afc292e38fd66fdac5();
			using Stream stream = source.__nd2a5a4afc292e38fd66fdac5().__n15a6798f36323bcbe8ce5808();
			int key = 0;
			using BinaryReader binaryReader = new BinaryReader(stream);
			while (stream.Position < stream.Length)
			{
				byte high = 0;
				byte low = 0;
				if (stream.Position < stream.Length)
				{
					high = binaryReader.ReadByte();
				}
				if (stream.Position < stream.Length)
				{
					low = binaryReader.ReadByte();
				}
				SetValue(key++, (high << 8) + low);
			}
		}
		finally
		{
			suspended = false;
		}
	}
}

/// <summary>
/// The constructor works out the padded row width, and callers read through ReadPixel or NextRun,
/// with End finishing a partial row.
/// </summary>
internal class PackedPixelReader : IBitmapReader, IDisposable
{
	protected int Columns;

	protected int PaddedColumns;

	protected int Rows;

	protected IRasterWriter Decoder;

	protected IBitmapBuffer Format;

	protected IImageSource2 Source;

	protected int SampleDepth;

	protected int Channels;

	protected int ColumnCursor;

	protected byte[] PixelBuffer;

	protected ushort[] RowBuffer;

	protected PackedPixelReader(IImageSource2 image)
	{
		Source = image;
		Columns = image.__n0192f416740e60cf9dc25b53().__n13613566a13fd7b50b8e4328();
		Rows = image.__n231b9acd42c14799b2d3b567().__n13613566a13fd7b50b8e4328();
		Format = image.__n79544546c1b6f723e6d4e047();
		SampleDepth = image.__nfc2279ee99126b1f09e31f04().__n13613566a13fd7b50b8e4328();
		Channels = image.cpdp();
		if (SampleDepth == 4)
		{
			// Example: with 4-bit samples, 5 columns pad to 6.
			PaddedColumns = Columns + Columns % 2;
		}
		else if (SampleDepth == 2)
		{
			// Example: with 2-bit samples, 5 columns pad to 8.
			PaddedColumns = (int)Math.Ceiling((double)Columns / 4.0) * 4;
		}
		else if (SampleDepth == 1)
		{
			if (Channels == 3)
			{
				// With 1-bit, 3-channel samples, padding is counted in bits. For example, 5
				// columns give 15 bits, which round up to 16.
				PaddedColumns = (int)Math.Ceiling((double)(Columns * 3) / 8.0) * 8;
			}
			else
			{
				// + binds tighter than &, so this rounds up to a multiple of 8. For example, 5
				// becomes 12 & -8, which is 8.
				PaddedColumns = Columns + 7 & -8;
			}
		}
		else
		{
			PaddedColumns = Columns;
		}
		Stream stream = image.__nd2a5a4afc292e38fd66fdac5().OpenWrite();
		if (stream.CanSeek)
		{
			stream.Seek(0L, SeekOrigin.Begin);
		}
		Stream buffered = BufferStream(stream);
		Decoder = ContentWriterFactory.bnxo(SampleDepth, buffered);
		RowBuffer = new ushort[Channels];
		// Holds the current sample. Only byte 0 is used as a value.
		PixelBuffer = new byte[2];
	}

	public static IBitmapReader Create(IImageSource2 image)
	{
		// Depths up to 8 whose bitmap property equals 1 use the single-channel reader, and depths
		// above 8 use the wide reader.
		if (image.__nfc2279ee99126b1f09e31f04().__n13613566a13fd7b50b8e4328() <= 8 && image.__n79544546c1b6f723e6d4e047().__n4a8ebab2568ed6d33160a6eb() == 1)
		{
			return new PackedPixelReaderSingle(image);
		}
		if (image.__nfc2279ee99126b1f09e31f04().__n13613566a13fd7b50b8e4328() > 8)
		{
			return new WidePixelReader(image);
		}
		return new PackedPixelReader(image);
	}

	private static Stream BufferStream(Stream stream)
	{
		// Seekable streams under 5,000,000 bytes are copied into a read-only MemoryStream. Other
		// streams are used as they are.
		if (stream.CanSeek && stream.Length < 5000000L)
		{
			stream.Seek(0L, SeekOrigin.Begin);
			byte[] bytesToDecode = new byte[stream.Length];
			stream.Read(bytesToDecode, 0, (int)stream.Length);
			return new MemoryStream(bytesToDecode, writable: false);
		}
		return stream;
	}

	public int GetWidth()
	{
		return Columns;
	}

	public int GetHeight()
	{
		return Rows;
	}

	public IBitmapBuffer GetBitmap()
	{
		return Format;
	}

	/// <summary>
	/// Skips one padded row of Channels * PaddedColumns samples, by seeking when the decoder can
	/// seek or else by advancing one sample at a time.
	/// </summary>
	public void Begin()
	{
		if (Decoder.CanSeek())
		{
			Decoder.Seek(Channels * PaddedColumns);
			return;
		}
		for (int i = 0; i < Channels * PaddedColumns; i++)
		{
			Decoder.Write(PixelBuffer);
		}
	}

	/// <summary>
	/// Advances one sample per channel and copies byte 0 into pixel. After the last real column,
	/// PadRow consumes the padding and the cursor wraps to 0.
	/// </summary>
	public virtual void ReadPixel(ushort[] pixel)
	{
		for (int i = 0; i < Channels; i++)
		{
			Decoder.Write(PixelBuffer);
			pixel[i] = PixelBuffer[0];
		}
		ColumnCursor++;
		if (ColumnCursor == Columns)
		{
			if (Columns < PaddedColumns)
			{
				PadRow();
			}
			ColumnCursor = 0;
		}
	}

	public virtual byte NextRun(out int result, out int count)
	{
		try
		{
			Decoder.Read(PixelBuffer, out result);
			// Covers up to 8 columns per call. For example, with 20 columns and the cursor at 16,
			// count is 4 and the cursor wraps to 0. At end of stream, result is -1 and count is 0.
			count = ((ColumnCursor + 8 < Columns) ? 8 : (Columns - ColumnCursor));
			ColumnCursor += count;
			if (ColumnCursor == Columns)
			{
				ColumnCursor = 0;
			}
		}
		catch (EndOfStreamException)
		{
			result = -1;
			count = 0;
		}
		return PixelBuffer[0];
	}

	protected void PadRow()
	{
		if (SampleDepth == 1 && Channels == 3)
		{
			int bits = Columns * 3;
			if (bits % 8 != 0)
			{
				// Example: 5 columns give 15 bits, so 1 padding sample is consumed.
				int padding = 8 - bits % 8;
				for (int i = 0; i < padding; i++)
				{
					Decoder.Write(PixelBuffer);
				}
			}
			return;
		}
		for (int j = Columns; j < PaddedColumns; j++)
		{
			Decoder.Write(PixelBuffer);
		}
	}

	public void End()
	{
		// Reads and discards pixels until a partly read row is complete.
		while (ColumnCursor != 0 && ColumnCursor != Columns)
		{
			ReadPixel(RowBuffer);
		}
	}

	public void Reset()
	{
		if (Decoder.CanSeek())
		{
			Decoder.Flush();
		}
	}

	public bool HasMore()
	{
		if (Decoder == null)
		{
			return false;
		}
		return Decoder.CanRead();
	}

	public void Dispose()
	{
		Source.__nd2a5a4afc292e38fd66fdac5().Dispose();
		Decoder.Dispose();
	}
}

/// <summary>
/// Apart from GetInstance and the field assignments, each member passes
/// Exporter.OpenResourceStream(), a string identifier and its arguments to the Exporter instance.
/// hfrz is used for void calls, and hfwa results are cast to the declared return type.
/// </summary>
internal sealed class RuntimeBridge
{
	internal static RuntimeBridge instance;

	private SessionContext session;

	private string primaryName;

	private string secondaryName;

	private int firstCount;

	private int secondCount;

	private readonly List<string> entries;

	public RuntimeBridge()
	{
		// LoadState fills session, the counts and entries through ref parameters before Attach
		// runs.
		LoadState(ref session, ref firstCount, ref secondCount, ref entries);
		Attach();
	}

	/// <summary>
	/// Runs once, before the type is first used.
	/// </summary>
	static RuntimeBridge()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "CY7+ae^W4D", null);
	}

	public static RuntimeBridge GetInstance()
	{
		// Returns the static field as it is, which may be null.
		return instance;
	}

	private static void SetInstance(RuntimeBridge bridge)
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "W7]SIe^W4A", new object[1] { bridge });
	}

	internal bool Matches(string first, string second)
	{
		return (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "n(?+;e^W4B", new object[3] { this, first, second });
	}

	internal static IHandle2 CreateHandle()
	{
		return (IHandle2)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "\"5))Ne^W4I", null);
	}

	internal static bool IsAvailable()
	{
		return (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "%G9.Xe^W4J", null);
	}

	internal static IHandle2 CreateHandle(AssemblyInfo info)
	{
		return (IHandle2)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "QIs[7e^W4G", new object[1] { info });
	}

	internal static IHandle2 CreateToken()
	{
		return (IHandle2)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "K\\4c%e^W4J", null);
	}

	internal static void Initialize()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "3S;g/e^W4D", null);
	}

	internal decimal GetRate()
	{
		return (decimal)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "F4esie^W4H", new object[1] { this });
	}

	internal decimal GetLimit()
	{
		return (decimal)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "%+s%We^W45", new object[1] { this });
	}

	internal void Reset()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "<7o[Je^W3p", new object[1] { this });
	}

	private static bool Validate(IValidatable target)
	{
		return (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "_V!>ce^W43", new object[1] { target });
	}

	internal string GetName()
	{
		return (string)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "rn,]Je^W44", new object[1] { this });
	}

	internal IPolicy GetPolicy()
	{
		return (IPolicy)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "1\"at'e^W41", new object[1] { this });
	}

	internal static void Shutdown()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "n(?+;e^W4A", null);
	}

	/// <summary>
	/// Arguments are boxed into an array the call may replace. The finally block copies them back
	/// even when the call throws, and an int slot left null makes the unboxing throw.
	/// </summary>
	private static void LoadState(ref SessionContext context, ref int first, ref int second, ref List<string> names)
	{
		object[] args = new object[4];
		args[0] = context;
		args[1] = first;
		args[2] = second;
		args[3] = names;
		try
		{
			Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), ".bN4ue^W4'", args);
		}
		finally
		{
			context = (SessionContext)args[0];
			first = (int)args[1];
			second = (int)args[2];
			names = (List<string>)args[3];
		}
	}

	private void Attach()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "5M4H5e^W3k", new object[1] { this });
	}
}
