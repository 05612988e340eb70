/*
 * Defines a fixed catalogue of twenty shared presets. Each pairs a numeric key with a depth of 32
 * or 24, a rank from 5 to 25 in steps of 5, and one of two family identifiers from
 * BinaryKeyProvider. Read takes a little-endian 32-bit key from a stream and returns the matching
 * shared instance from presetsByKey. Any other key makes it throw InvalidDataException. Because
 * the shared instance is returned, a preset read from data can be compared by reference with the
 * static fields.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class FormatPreset
{
	/// <summary>
	/// Value carried in the binary form and used as the lookup key in presetsByKey; no two presets
	/// share one.
	/// </summary>
	private readonly int key;

	private readonly int depth;

	private readonly int rank;

	private readonly ObjectIdentifier family;

	internal FormatPreset(int key, int depth, int rank, ObjectIdentifier family)
	{
		this.key = key;
		this.depth = depth;
		this.rank = rank;
		this.family = family;
	}

	/// <summary>
	/// Keys run from 5 to 24 with no gaps. Within a family, depth 32 comes first and depth 24
	/// second, each in rising rank, and the alternate family starts at 15. For example,
	/// Depth24Level15 gets 5 + 5 + (15 / 5 - 1) = 12, and AltDepth24Level20 gets 15 + 5 + 3 = 23.
	/// </summary>
	public static FormatPreset Depth32Level5 = new FormatPreset(5, 32, 5, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth32Level10 = new FormatPreset(6, 32, 10, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth32Level15 = new FormatPreset(7, 32, 15, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth32Level20 = new FormatPreset(8, 32, 20, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth32Level25 = new FormatPreset(9, 32, 25, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth24Level5 = new FormatPreset(10, 24, 5, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth24Level10 = new FormatPreset(11, 24, 10, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth24Level15 = new FormatPreset(12, 24, 15, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth24Level20 = new FormatPreset(13, 24, 20, BinaryKeyProvider.PrimaryId);

	public static FormatPreset Depth24Level25 = new FormatPreset(14, 24, 25, BinaryKeyProvider.PrimaryId);

	public static FormatPreset AltDepth32Level5 = new FormatPreset(15, 32, 5, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth32Level10 = new FormatPreset(16, 32, 10, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth32Level15 = new FormatPreset(17, 32, 15, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth32Level20 = new FormatPreset(18, 32, 20, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth32Level25 = new FormatPreset(19, 32, 25, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth24Level5 = new FormatPreset(20, 24, 5, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth24Level10 = new FormatPreset(21, 24, 10, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth24Level15 = new FormatPreset(22, 24, 15, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth24Level20 = new FormatPreset(23, 24, 20, BinaryKeyProvider.AlternateId);

	public static FormatPreset AltDepth24Level25 = new FormatPreset(24, 24, 25, BinaryKeyProvider.AlternateId);

	/// <summary>
	/// This must stay below the preset fields, because static initializers run in text order. Moved
	/// above them, it would call GetKey on still-null fields during type initialization. Adding a
	/// preset whose key repeats an existing one would also make type initialization throw, since
	/// the collection initializer calls Add.
	/// </summary>
	private static Dictionary<int, FormatPreset> presetsByKey = new Dictionary<int, FormatPreset>
	{
		{
			Depth32Level5.GetKey(),
			Depth32Level5
		},
		{
			Depth32Level10.GetKey(),
			Depth32Level10
		},
		{
			Depth32Level15.GetKey(),
			Depth32Level15
		},
		{
			Depth32Level20.GetKey(),
			Depth32Level20
		},
		{
			Depth32Level25.GetKey(),
			Depth32Level25
		},
		{
			Depth24Level5.GetKey(),
			Depth24Level5
		},
		{
			Depth24Level10.GetKey(),
			Depth24Level10
		},
		{
			Depth24Level15.GetKey(),
			Depth24Level15
		},
		{
			Depth24Level20.GetKey(),
			Depth24Level20
		},
		{
			Depth24Level25.GetKey(),
			Depth24Level25
		},
		{
			AltDepth32Level5.GetKey(),
			AltDepth32Level5
		},
		{
			AltDepth32Level10.GetKey(),
			AltDepth32Level10
		},
		{
			AltDepth32Level15.GetKey(),
			AltDepth32Level15
		},
		{
			AltDepth32Level20.GetKey(),
			AltDepth32Level20
		},
		{
			AltDepth32Level25.GetKey(),
			AltDepth32Level25
		},
		{
			AltDepth24Level5.GetKey(),
			AltDepth24Level5
		},
		{
			AltDepth24Level10.GetKey(),
			AltDepth24Level10
		},
		{
			AltDepth24Level15.GetKey(),
			AltDepth24Level15
		},
		{
			AltDepth24Level20.GetKey(),
			AltDepth24Level20
		},
		{
			AltDepth24Level25.GetKey(),
			AltDepth24Level25
		}
	};

	/// <summary>
	/// Always consumes four bytes from reader, whether or not the key is known.
	/// </summary>
	internal static FormatPreset Read(BinaryReader reader)
	{
		int presetKey = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
		// The lookup returns the shared instance itself, never a new object.
		if (!presetsByKey.TryGetValue(presetKey, out var value))
		{
			throw new InvalidDataException(string.Format(StringTable.GetString(-301613317), presetKey));
		}
		return value;
	}

	public ObjectIdentifier GetFamily()
	{
		return family;
	}

	public int GetRank()
	{
		return rank;
	}

	public int GetKey()
	{
		return key;
	}

	public int GetDepth()
	{
		return depth;
	}
}
