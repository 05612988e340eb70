/*
 * Converts between BindingHolder.enumOverviewStructureElementType values and their string names,
 * which are held as StringDecoder2 ids and decoded on each use. ToName maps a value to its name,
 * while TryParse and TryParseIgnoreCase look a string up in one of two parallel id tables whose
 * array index is the enum value. Both parse paths share Find, which scans a table in order and
 * casts the first matching index back to the enum.
 */
using System;

internal static class CodeMap
{
	/// <summary>
	/// Index i holds the id of the name for enum value i; entries 0 to 37 are the same ids ToName
	/// uses for those values.
	/// </summary>
	private static readonly int[] NameIds = new int[39]
	{
		1580711277, 1580719223, 1580722376, 1580301536, 1580301555, 1580301442, 1580301482, 1580301493, 1580302149, 1580302165,
		1580302176, 1580302095, 1580302099, 1580302142, 1580302282, 1580302294, 1580302315, 1580302335, 1580302323, 1580302215,
		1580302235, 1580302255, 1580302243, 1580302263, 1580301899, 1580301919, 1580301907, 1580301927, 1580301947, 1580301839,
		1580301827, 1580301847, 1580301867, 1580301887, 1580301875, 1580302023, 1580302043, 1580302063, 1580666726
	};

	/// <summary>
	/// Parallel to NameIds and searched against lower-cased input; it differs from NameIds only at
	/// indexes 3 to 14.
	/// </summary>
	private static readonly int[] LowerNameIds = new int[39]
	{
		1580711277, 1580719223, 1580722376, 1580302051, 1580302066, 1580301996, 1580301981, 1580302004, 1580300612, 1580300628,
		1580300643, 1580300565, 1580300558, 1580300601, 1580300741, 1580302294, 1580302315, 1580302335, 1580302323, 1580302215,
		1580302235, 1580302255, 1580302243, 1580302263, 1580301899, 1580301919, 1580301907, 1580301927, 1580301947, 1580301839,
		1580301827, 1580301847, 1580301867, 1580301887, 1580301875, 1580302023, 1580302043, 1580302063, 1580666726
	};

	public static string ToName(BindingHolder.enumOverviewStructureElementType elementType)
	{
		// The int cast sends any value outside 0 to 38 to the default arm, which throws
		// ArgumentException; value 38 returns null rather than a name.
		return (int)elementType switch
		{
			0 => StringDecoder2.GetString(1580711277), 
			1 => StringDecoder2.GetString(1580719223), 
			2 => StringDecoder2.GetString(1580722376), 
			3 => StringDecoder2.GetString(1580301536), 
			4 => StringDecoder2.GetString(1580301555), 
			5 => StringDecoder2.GetString(1580301442), 
			6 => StringDecoder2.GetString(1580301482), 
			7 => StringDecoder2.GetString(1580301493), 
			8 => StringDecoder2.GetString(1580302149), 
			9 => StringDecoder2.GetString(1580302165), 
			10 => StringDecoder2.GetString(1580302176), 
			11 => StringDecoder2.GetString(1580302095), 
			12 => StringDecoder2.GetString(1580302099), 
			13 => StringDecoder2.GetString(1580302142), 
			14 => StringDecoder2.GetString(1580302282), 
			15 => StringDecoder2.GetString(1580302294), 
			16 => StringDecoder2.GetString(1580302315), 
			17 => StringDecoder2.GetString(1580302335), 
			18 => StringDecoder2.GetString(1580302323), 
			19 => StringDecoder2.GetString(1580302215), 
			20 => StringDecoder2.GetString(1580302235), 
			21 => StringDecoder2.GetString(1580302255), 
			22 => StringDecoder2.GetString(1580302243), 
			23 => StringDecoder2.GetString(1580302263), 
			24 => StringDecoder2.GetString(1580301899), 
			25 => StringDecoder2.GetString(1580301919), 
			26 => StringDecoder2.GetString(1580301907), 
			27 => StringDecoder2.GetString(1580301927), 
			28 => StringDecoder2.GetString(1580301947), 
			29 => StringDecoder2.GetString(1580301839), 
			30 => StringDecoder2.GetString(1580301827), 
			31 => StringDecoder2.GetString(1580301847), 
			32 => StringDecoder2.GetString(1580301867), 
			33 => StringDecoder2.GetString(1580301887), 
			34 => StringDecoder2.GetString(1580301875), 
			35 => StringDecoder2.GetString(1580302023), 
			36 => StringDecoder2.GetString(1580302043), 
			37 => StringDecoder2.GetString(1580302063), 
			38 => null, 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580446610)), 
		};
	}

	public static bool TryParse(string value, out BindingHolder.enumOverviewStructureElementType enumDataType)
	{
		// Exact, case-sensitive string match against NameIds.
		return Find(value, NameIds, out enumDataType);
	}

	public static bool TryParseIgnoreCase(string value, out BindingHolder.enumOverviewStructureElementType enumDataType)
	{
		// value must be non-null, because ToLower runs before Find's null check; ToLower uses the
		// current culture.
		string text = value.ToLower();
		return Find(text, LowerNameIds, out enumDataType);
	}

	/// <summary>
	/// Linear search that decodes ids[i] on every iteration, so the first match wins; for example,
	/// if text equals the decoded ids[5], the result is enum value 5 and true.
	/// </summary>
	private static bool Find(string text, int[] ids, out BindingHolder.enumOverviewStructureElementType enumDataType)
	{
		if (text != null)
		{
			for (int i = 0; i < ids.Length; i++)
			{
				if (text == StringDecoder2.GetString(ids[i]))
				{
					enumDataType = (BindingHolder.enumOverviewStructureElementType)i;
					return true;
				}
			}
		}
		// On null text or no match the out value is still set, to enum value 0, so callers must
		// check the returned bool rather than the out value.
		enumDataType = (BindingHolder.enumOverviewStructureElementType)0;
		return false;
	}
}
