/// <summary>
/// Keeps a fixed registry of sixteen parameter sets, each an id with width, step, limit, level,
/// constant and a digest identifier. Read turns a four-byte little-endian id from a stream into its
/// set. Read is the only path from input to a profile, and an id outside the registry fails with
/// InvalidDataException instead of returning null. The getters return the stored values unchanged,
/// except GetConstant, which converts to int.
/// </summary>
internal sealed class AlgorithmId
{
	private readonly int id;

	private readonly int width;

	private readonly int step;

	private readonly int limit;

	private readonly int level;

	private readonly uint constant;

	private readonly ObjectIdentifier algorithm;

	internal AlgorithmId(int id, int width, int step, int limit, int level, uint constant, ObjectIdentifier algorithm)
	{
		this.id = id;
		this.width = width;
		this.step = step;
		this.limit = limit;
		this.level = level;
		this.constant = constant;
		this.algorithm = algorithm;
	}
	/// <summary>
	/// Profiles 1–8 use DefaultDigest, and profiles 9–16 repeat the same numeric tuples in the same
	/// order with ExtendedDigest, so Profile1 and Profile9 differ only in id and digest.
	/// </summary>
	public static AlgorithmId Profile1 = new AlgorithmId(1, 32, 1, 265, 7, 8516u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile2 = new AlgorithmId(2, 32, 2, 133, 6, 4292u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile3 = new AlgorithmId(3, 32, 4, 67, 4, 2180u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile4 = new AlgorithmId(4, 32, 8, 34, 0, 1124u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile5 = new AlgorithmId(5, 24, 1, 200, 8, 5436u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile6 = new AlgorithmId(6, 24, 2, 101, 6, 2940u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile7 = new AlgorithmId(7, 24, 4, 51, 4, 1500u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile8 = new AlgorithmId(8, 24, 8, 26, 0, 1020u, BinaryKeyProvider.DefaultDigest);
	public static AlgorithmId Profile9 = new AlgorithmId(9, 32, 1, 265, 7, 8516u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile10 = new AlgorithmId(10, 32, 2, 133, 6, 4292u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile11 = new AlgorithmId(11, 32, 4, 67, 4, 2180u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile12 = new AlgorithmId(12, 32, 8, 34, 0, 1124u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile13 = new AlgorithmId(13, 24, 1, 200, 8, 5436u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile14 = new AlgorithmId(14, 24, 2, 101, 6, 2940u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile15 = new AlgorithmId(15, 24, 4, 51, 4, 1500u, BinaryKeyProvider.ExtendedDigest);
	public static AlgorithmId Profile16 = new AlgorithmId(16, 24, 8, 26, 0, 1020u, BinaryKeyProvider.ExtendedDigest);
	/// <summary>
	/// Static initializers run in textual order, so every Profile field must stay declared above
	/// this table, or GetId would be called on null during type initialization; a repeated id would
	/// make Add throw there too.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, AlgorithmId> byId = new System.Collections.Generic.Dictionary<int, AlgorithmId>
	{
		{ Profile1.GetId(), Profile1 },
		{ Profile2.GetId(), Profile2 },
		{ Profile3.GetId(), Profile3 },
		{ Profile4.GetId(), Profile4 },
		{ Profile5.GetId(), Profile5 },
		{ Profile6.GetId(), Profile6 },
		{ Profile7.GetId(), Profile7 },
		{ Profile8.GetId(), Profile8 },
		{ Profile9.GetId(), Profile9 },
		{ Profile10.GetId(), Profile10 },
		{ Profile11.GetId(), Profile11 },
		{ Profile12.GetId(), Profile12 },
		{ Profile13.GetId(), Profile13 },
		{ Profile14.GetId(), Profile14 },
		{ Profile15.GetId(), Profile15 },
		{ Profile16.GetId(), Profile16 }
	};
	internal static AlgorithmId Read(System.IO.BinaryReader reader)
	{
		// For example the bytes 0A 00 00 00 give 10, which resolves to Profile10.
		int value = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
		if (!byId.TryGetValue(value, out var result))
		{
			throw new System.IO.InvalidDataException(string.Format(StringTable.Get(-301614762), value));
		}
		return result;
	}
	public int GetId()
	{
		return id;
	}
	public int GetWidth()
	{
		return width;
	}
	public int GetStep()
	{
		return step;
	}
	public int GetLimit()
	{
		return limit;
	}
	public int GetLevel()
	{
		return level;
	}
	public int GetConstant()
	{
		// Convert.ToInt32 throws OverflowException for values above int.MaxValue; the largest
		// constant shown, 8516, converts unchanged.
		return System.Convert.ToInt32(constant);
	}
	public ObjectIdentifier GetAlgorithm()
	{
		return algorithm;
	}
}
