/*
 * Defines a fixed set of 36 named format descriptors, each pairing an integer id and a name from
 * StringTable with a parameter record, and registers them all in a dictionary keyed by id. The
 * static constructor builds them in three families of twelve, Dvx, Fln and Kx, using
 * SignatureParameters, ValueRangeRecord and LayoutSpec respectively. Within each family, the
 * Strong and Weak halves repeat the same six numeric tuples and differ only in the leading
 * boolean. The constructor is private and is called only there, and the descriptor getters forward
 * to the parameter record.
 */
using System.Collections.Generic;

internal sealed class FileFormatVersion
{
	public static readonly FileFormatVersion DvxStrong16A;

	public static readonly FileFormatVersion DvxStrong16B;

	public static readonly FileFormatVersion DvxStrong24A;

	public static readonly FileFormatVersion DvxStrong24B;

	public static readonly FileFormatVersion DvxStrong32A;

	public static readonly FileFormatVersion DvxStrong32B;

	public static readonly FileFormatVersion DvxWeak16A;

	public static readonly FileFormatVersion DvxWeak16B;

	public static readonly FileFormatVersion DvxWeak24A;

	public static readonly FileFormatVersion DvxWeak24B;

	public static readonly FileFormatVersion DvxWeak32A;

	public static readonly FileFormatVersion DvxWeak32B;

	public static readonly FileFormatVersion FlnStrong16A;

	public static readonly FileFormatVersion FlnStrong16B;

	public static readonly FileFormatVersion FlnStrong24A;

	public static readonly FileFormatVersion FlnStrong24B;

	public static readonly FileFormatVersion FlnStrong32A;

	public static readonly FileFormatVersion FlnStrong32B;

	public static readonly FileFormatVersion FlnWeak16A;

	public static readonly FileFormatVersion FlnWeak16B;

	public static readonly FileFormatVersion FlnWeak24A;

	public static readonly FileFormatVersion FlnWeak24B;

	public static readonly FileFormatVersion FlnWeak32A;

	public static readonly FileFormatVersion FlnWeak32B;

	public static readonly FileFormatVersion KxStrong16A;

	public static readonly FileFormatVersion KxStrong16B;

	public static readonly FileFormatVersion KxStrong24A;

	public static readonly FileFormatVersion KxStrong24B;

	public static readonly FileFormatVersion KxStrong32A;

	public static readonly FileFormatVersion KxStrong32B;

	public static readonly FileFormatVersion KxWeak16A;

	public static readonly FileFormatVersion KxWeak16B;

	public static readonly FileFormatVersion KxWeak24A;

	public static readonly FileFormatVersion KxWeak24B;

	public static readonly FileFormatVersion KxWeak32A;

	public static readonly FileFormatVersion KxWeak32B;

	/// <summary>
	/// Maps each id to its descriptor and is filled once in the static constructor.
	/// </summary>
	private static readonly Dictionary<int, FileFormatVersion> formatsById;

	private readonly int id;

	private readonly string name;

	/// <summary>
	/// This is the record that answers GetDescriptorSize and GetDescriptorType.
	/// </summary>
	private readonly FormatRecordBase parameters;

	static FileFormatVersion()
	{
		// Each row passes an id, a name fetched from StringTable and a parameter record. Every id
		// must differ from the others, because Dictionary.Add below throws on a duplicate key,
		// which would fail type initialization with a TypeInitializationException.
		DvxStrong16A = new FileFormatVersion(65793, StringTable.GetString(-301626224), new SignatureParameters(true, 16, 16u, 22u, 6, 33, 66u));
		DvxStrong16B = new FileFormatVersion(65794, StringTable.GetString(-301626119), new SignatureParameters(true, 16, 16u, 7u, 12, 14, 63u));
		DvxStrong24A = new FileFormatVersion(65795, StringTable.GetString(-301626142), new SignatureParameters(true, 24, 16u, 22u, 8, 33, 66u));
		DvxStrong24B = new FileFormatVersion(65796, StringTable.GetString(-301626165), new SignatureParameters(true, 24, 16u, 7u, 14, 17, 63u));
		DvxStrong32A = new FileFormatVersion(65797, StringTable.GetString(-301626308), new SignatureParameters(true, 32, 16u, 17u, 9, 35, 68u));
		DvxStrong32B = new FileFormatVersion(65798, StringTable.GetString(-301626331), new SignatureParameters(true, 32, 16u, 8u, 14, 22, 64u));
		DvxWeak16A = new FileFormatVersion(66049, StringTable.GetString(-301626354), new SignatureParameters(false, 16, 16u, 22u, 6, 33, 66u));
		DvxWeak16B = new FileFormatVersion(66050, StringTable.GetString(-301626249), new SignatureParameters(false, 16, 16u, 7u, 12, 14, 63u));
		DvxWeak24A = new FileFormatVersion(66051, StringTable.GetString(-301626280), new SignatureParameters(false, 24, 16u, 22u, 8, 33, 66u));
		DvxWeak24B = new FileFormatVersion(66052, StringTable.GetString(-301626303), new SignatureParameters(false, 24, 16u, 7u, 14, 17, 63u));
		DvxWeak32A = new FileFormatVersion(66053, StringTable.GetString(-301625942), new SignatureParameters(false, 32, 16u, 17u, 9, 35, 68u));
		DvxWeak32B = new FileFormatVersion(66054, StringTable.GetString(-301625965), new SignatureParameters(false, 32, 16u, 8u, 14, 22, 64u));
		// The Fln rows reuse the Dvx numeric arguments in the same order, with ValueRangeRecord in
		// place of SignatureParameters.
		FlnStrong16A = new FileFormatVersion(131329, StringTable.GetString(-301625980), new ValueRangeRecord(true, 16, 16u, 22u, 6, 33, 66u));
		FlnStrong16B = new FileFormatVersion(131330, StringTable.GetString(-301625876), new ValueRangeRecord(true, 16, 16u, 7u, 12, 14, 63u));
		FlnStrong24A = new FileFormatVersion(131331, StringTable.GetString(-301625900), new ValueRangeRecord(true, 24, 16u, 22u, 8, 33, 66u));
		FlnStrong24B = new FileFormatVersion(131332, StringTable.GetString(-301626052), new ValueRangeRecord(true, 24, 16u, 7u, 14, 17, 63u));
		FlnStrong32A = new FileFormatVersion(131333, StringTable.GetString(-301626076), new ValueRangeRecord(true, 32, 16u, 17u, 9, 35, 68u));
		FlnStrong32B = new FileFormatVersion(131334, StringTable.GetString(-301626100), new ValueRangeRecord(true, 32, 16u, 8u, 14, 22, 64u));
		FlnWeak16A = new FileFormatVersion(131585, StringTable.GetString(-301625996), new ValueRangeRecord(false, 16, 16u, 22u, 6, 33, 66u));
		FlnWeak16B = new FileFormatVersion(131586, StringTable.GetString(-301626020), new ValueRangeRecord(false, 16, 16u, 7u, 12, 14, 63u));
		FlnWeak24A = new FileFormatVersion(131587, StringTable.GetString(-301626044), new ValueRangeRecord(false, 24, 16u, 22u, 8, 33, 66u));
		FlnWeak24B = new FileFormatVersion(131588, StringTable.GetString(-301628756), new ValueRangeRecord(false, 24, 16u, 7u, 14, 17, 63u));
		FlnWeak32A = new FileFormatVersion(131589, StringTable.GetString(-301628780), new ValueRangeRecord(false, 32, 16u, 17u, 9, 35, 68u));
		FlnWeak32B = new FileFormatVersion(131590, StringTable.GetString(-301628676), new ValueRangeRecord(false, 32, 16u, 8u, 14, 22, 64u));
		// The Kx rows do the same with LayoutSpec.
		KxStrong16A = new FileFormatVersion(196865, StringTable.GetString(-301628700), new LayoutSpec(true, 16, 16u, 22u, 6, 33, 66u));
		KxStrong16B = new FileFormatVersion(196866, StringTable.GetString(-301628733), new LayoutSpec(true, 16, 16u, 7u, 12, 14, 63u));
		KxStrong24A = new FileFormatVersion(196867, StringTable.GetString(-301628886), new LayoutSpec(true, 24, 16u, 22u, 8, 33, 66u));
		KxStrong24B = new FileFormatVersion(196868, StringTable.GetString(-301628911), new LayoutSpec(true, 24, 16u, 7u, 14, 17, 63u));
		KxStrong32A = new FileFormatVersion(196869, StringTable.GetString(-301628808), new LayoutSpec(true, 32, 16u, 17u, 9, 35, 68u));
		KxStrong32B = new FileFormatVersion(196870, StringTable.GetString(-301628825), new LayoutSpec(true, 32, 16u, 8u, 14, 22, 64u));
		KxWeak16A = new FileFormatVersion(197121, StringTable.GetString(-301628850), new LayoutSpec(false, 16, 16u, 22u, 6, 33, 66u));
		KxWeak16B = new FileFormatVersion(197122, StringTable.GetString(-301628491), new LayoutSpec(false, 16, 16u, 7u, 12, 14, 63u));
		KxWeak24A = new FileFormatVersion(197123, StringTable.GetString(-301628516), new LayoutSpec(false, 24, 16u, 22u, 8, 33, 66u));
		KxWeak24B = new FileFormatVersion(197124, StringTable.GetString(-301628421), new LayoutSpec(false, 24, 16u, 7u, 14, 17, 63u));
		KxWeak32A = new FileFormatVersion(197125, StringTable.GetString(-301628446), new LayoutSpec(false, 32, 16u, 17u, 9, 35, 68u));
		KxWeak32B = new FileFormatVersion(197126, StringTable.GetString(-301628471), new LayoutSpec(false, 32, 16u, 8u, 14, 22, 64u));
		// The dictionary is filled only after every field is assigned. Building the array earlier
		// would put null entries in it, and GetFormatId would then throw.
		formatsById = new Dictionary<int, FileFormatVersion>();
		foreach (FileFormatVersion format in new FileFormatVersion[]
		{
			DvxStrong16A, DvxStrong16B, DvxStrong24A, DvxStrong24B, DvxStrong32A, DvxStrong32B,
			DvxWeak16A, DvxWeak16B, DvxWeak24A, DvxWeak24B, DvxWeak32A, DvxWeak32B,
			FlnStrong16A, FlnStrong16B, FlnStrong24A, FlnStrong24B, FlnStrong32A, FlnStrong32B,
			FlnWeak16A, FlnWeak16B, FlnWeak24A, FlnWeak24B, FlnWeak32A, FlnWeak32B,
			KxStrong16A, KxStrong16B, KxStrong24A, KxStrong24B, KxStrong32A, KxStrong32B,
			KxWeak16A, KxWeak16B, KxWeak24A, KxWeak24B, KxWeak32A, KxWeak32B
		})
		{
			// Add is used rather than the indexer, so a repeated id raises an exception instead of
			// silently replacing an entry.
			formatsById.Add(format.GetFormatId(), format);
		}
	}

	/// <summary>
	/// Stores the three values unchanged, with no checks.
	/// </summary>
	private FileFormatVersion(int formatId, string formatName, FormatRecordBase formatParameters)
	{
		id = formatId;
		name = formatName;
		parameters = formatParameters;
	}

	public int GetFormatId()
	{
		return id;
	}

	/// <summary>
	/// The name was fetched from StringTable during type initialization.
	/// </summary>
	public string GetFormatName()
	{
		return name;
	}

	internal int GetDescriptorSize()
	{
		return parameters.Count();
	}

	internal BlockCipherParams GetDescriptorType()
	{
		return parameters.Item();
	}

	public static int GetFormatId(FileFormatVersion format)
	{
		// This is the static form of GetFormatId; a null format throws NullReferenceException.
		return format.GetFormatId();
	}

	public byte[] ToBytes()
	{
		// The id is reinterpreted as uint, which leaves these positive ids unchanged, and
		// ByteConverter2 produces the bytes.
		return ByteConverter2.GetBytes((uint)GetFormatId());
	}
}
