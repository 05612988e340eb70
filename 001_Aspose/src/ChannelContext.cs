/// <summary>
/// Bundles a frame size, depth, channel count, short table, sized digest and forward or reverse
/// decoder, and builds one RecordReader from them at construction. Six readonly presets pair three
/// parameter sets (640/15/2, 976/16/3 and 1344/16/4) with a forward or a reverse decoder. Six
/// mutable Current* fields start out pointing at those presets. Accessors expose the stored values,
/// and CreateEngine builds a new SizedDigest from the stored one on every call.
/// </summary>
internal sealed class ChannelContext : CipherParameters
{
	private readonly string name;

	private readonly int frameSize;

	private readonly int depth;

	private readonly int channels;

	private readonly short[] table;

	private readonly SizedDigest engine;

	private readonly ShortArrayDecoder options;

	private readonly int capacity;

	private readonly RecordReader decoder;

	private ChannelContext(string name, int frameSize, int depth, int channels, short[] table, SizedDigest engine, ShortArrayDecoder options)
	{
		this.name = name;
		this.frameSize = frameSize;
		this.depth = depth;
		this.channels = channels;
		this.table = table;
		this.engine = engine;
		this.options = options;
		// Derived from channels and RecordReader.avun squared, so the small presets, with 2
		// channels, hold twice avun*avun.
		this.capacity = channels * RecordReader.avun * RecordReader.avun;
		// The decoder is built once here and handed to every caller of GetDecoder; it receives the
		// same table and engine instances this context holds.
		this.decoder = new RecordReader(frameSize, depth, channels, table, engine, options);
	}

	public string GetName()
	{
		return this.name;
	}

	public int GetCapacity()
	{
		return this.capacity;
	}

	public RecordReader GetDecoder()
	{
		return this.decoder;
	}

	public int GetFrameSize()
	{
		return this.frameSize;
	}

	public int GetDepth()
	{
		return this.depth;
	}

	public int GetChannels()
	{
		return this.channels;
	}

	public short[] GetTable()
	{
		return ArrayCopier.acro(this.table);
	}

	public IByteStream CreateEngine()
	{
		return new SizedDigest(this.engine);
	}

	public ShortArrayDecoder GetOptions()
	{
		return this.options;
	}

	/// <summary>
	/// Each table rises monotonically and ends at 32767, the largest short; the three tables have
	/// 13, 11 and 7 entries.
	/// </summary>
	private static readonly short[] SmallTable = new short[]
	{
		4643,
		13363,
		20579,
		25843,
		29227,
		31145,
		32103,
		32525,
		32689,
		32745,
		32762,
		32766,
		32767
	};

	private static readonly short[] MediumTable = new short[]
	{
		5638,
		15915,
		23689,
		28571,
		31116,
		32217,
		32613,
		32731,
		32760,
		32766,
		32767
	};

	private static readonly short[] LargeTable = new short[]
	{
		9142,
		23462,
		30338,
		32361,
		32725,
		32765,
		32767
	};

	public static readonly ChannelContext SmallForward = new ChannelContext(StringTable.xjd(-301614486), 640, 15, 2, ChannelContext.SmallTable, new SizedDigest(128), new ShortArrayDecoder.ForwardDecoder(640, 32768));

	public static readonly ChannelContext SmallReverse = new ChannelContext(StringTable.xjd(-301614498), 640, 15, 2, ChannelContext.SmallTable, new SizedDigest(128), new ShortArrayDecoder.ReverseDecoder(640, 32768));

	public static readonly ChannelContext MediumForward = new ChannelContext(StringTable.xjd(-301614523), 976, 16, 3, ChannelContext.MediumTable, new SizedDigest(256), new ShortArrayDecoder.ForwardDecoder(976, 65536));

	public static readonly ChannelContext MediumReverse = new ChannelContext(StringTable.xjd(-301614167), 976, 16, 3, ChannelContext.MediumTable, new SizedDigest(256), new ShortArrayDecoder.ReverseDecoder(976, 65536));

	public static readonly ChannelContext LargeForward = new ChannelContext(StringTable.xjd(-301614192), 1344, 16, 4, ChannelContext.LargeTable, new SizedDigest(256), new ShortArrayDecoder.ForwardDecoder(1344, 65536));

	public static readonly ChannelContext LargeReverse = new ChannelContext(StringTable.xjd(-301614204), 1344, 16, 4, ChannelContext.LargeTable, new SizedDigest(256), new ShortArrayDecoder.ReverseDecoder(1344, 65536));

	/// <summary>
	/// Unlike the readonly presets, these fields can be reassigned, and code reading them sees
	/// whichever context was last stored.
	/// </summary>
	public static ChannelContext CurrentSmallForward = ChannelContext.SmallForward;

	public static ChannelContext CurrentSmallReverse = ChannelContext.SmallReverse;

	public static ChannelContext CurrentMediumForward = ChannelContext.MediumForward;

	public static ChannelContext CurrentMediumReverse = ChannelContext.MediumReverse;

	public static ChannelContext CurrentLargeForward = ChannelContext.LargeForward;

	public static ChannelContext CurrentLargeReverse = ChannelContext.LargeReverse;
}
