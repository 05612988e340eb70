/*
 * Fixed set of ten named parameter profiles. Each profile holds a field version of 12 or 13, a
 * dimension, a weight, an integer array, a header flag and a key bit count. The private
 * constructor builds a BlockParams engine factory from the same values. The profiles come in pairs
 * that differ only in the header flag.
 */
using System;
using System.Security.Cryptography;

internal sealed class KeyParameters3 : CipherParameters
{
	private readonly string name;

	private readonly int version;

	private readonly int dimension;

	private readonly int weight;

	private readonly bool hasHeaders;

	private readonly int keyBits;

	private readonly BlockParams engineFactory;

	/// <summary>
	/// Static initializers run in textual order, so these arrays must stay above the profiles, or
	/// the profiles would receive null. polynomial13Large and polynomial13Max hold equal contents
	/// but are separate instances.
	/// </summary>
	private static readonly int[] polynomial12 = new int[3] { 3, 1, 0 };

	private static readonly int[] polynomial13Standard = new int[4] { 10, 9, 6, 0 };

	private static readonly int[] polynomial13Large = new int[4] { 7, 2, 1, 0 };

	private static readonly int[] polynomial13Compact = new int[2] { 8, 0 };

	private static readonly int[] polynomial13Max = new int[4] { 7, 2, 1, 0 };

	public static readonly KeyParameters3 Profile12Standard = new KeyParameters3(StringTable.xjd(-301620072), 12, 3488, 64, polynomial12, withHeaders: false, 128);

	public static readonly KeyParameters3 Profile12StandardVariant = new KeyParameters3(StringTable.xjd(-301620093), 12, 3488, 64, polynomial12, withHeaders: true, 128);

	public static readonly KeyParameters3 Profile13Standard = new KeyParameters3(StringTable.xjd(-301619979), 13, 4608, 96, polynomial13Standard, withHeaders: false, 192);

	public static readonly KeyParameters3 Profile13StandardVariant = new KeyParameters3(StringTable.xjd(-301620008), 13, 4608, 96, polynomial13Standard, withHeaders: true, 192);

	public static readonly KeyParameters3 Profile13Large = new KeyParameters3(StringTable.xjd(-301620030), 13, 6688, 128, polynomial13Large, withHeaders: false, 256);

	public static readonly KeyParameters3 Profile13LargeVariant = new KeyParameters3(StringTable.xjd(-301620172), 13, 6688, 128, polynomial13Large, withHeaders: true, 256);

	public static readonly KeyParameters3 Profile13Compact = new KeyParameters3(StringTable.xjd(-301620195), 13, 6960, 119, polynomial13Compact, withHeaders: false, 256);

	public static readonly KeyParameters3 Profile13CompactVariant = new KeyParameters3(StringTable.xjd(-301620217), 13, 6960, 119, polynomial13Compact, withHeaders: true, 256);

	public static readonly KeyParameters3 Profile13Max = new KeyParameters3(StringTable.xjd(-301620120), 13, 8192, 128, polynomial13Max, withHeaders: false, 256);

	public static readonly KeyParameters3 Profile13MaxVariant = new KeyParameters3(StringTable.xjd(-301620142), 13, 8192, 128, polynomial13Max, withHeaders: true, 256);

	private KeyParameters3(string parameterName, int fieldVersion, int fieldDimension, int fieldWeight, int[] polynomial, bool withHeaders, int bits)
	{
		name = parameterName;
		version = fieldVersion;
		dimension = fieldDimension;
		weight = fieldWeight;
		hasHeaders = withHeaders;
		keyBits = bits;
		// Version 12 builds the engine over GaloisFieldCodec and version 13 over BinaryFieldMath.
		// Any other version throws ArgumentException; none of the ten static profiles reaches that
		// case.
		switch (fieldVersion)
		{
		case 12:
			engineFactory = new ahw<GaloisFieldCodec>(fieldVersion, fieldDimension, fieldWeight, polynomial, withHeaders, bits);
			break;
		case 13:
			engineFactory = new ahw<BinaryFieldMath>(fieldVersion, fieldDimension, fieldWeight, polynomial, withHeaders, bits);
			break;
		default:
			throw new ArgumentException();
		}
	}

	public string GetName()
	{
		return name;
	}

	public int GetVersion()
	{
		return version;
	}

	public int GetDimension()
	{
		return dimension;
	}

	public int GetWeight()
	{
		return weight;
	}

	/// <summary>
	/// Both header sizes are 0 when the flag is off. With the flag on, as in the Variant profiles,
	/// they are 32 and 64.
	/// </summary>
	public int GetHeaderSizeA()
	{
		if (!hasHeaders)
		{
			return 0;
		}
		return 32;
	}

	public int GetHeaderSizeB()
	{
		if (!hasHeaders)
		{
			return 0;
		}
		return 64;
	}

	public int GetKeyBits()
	{
		return keyBits;
	}

	internal BlockParams GetEngineFactory()
	{
		return engineFactory;
	}
}
