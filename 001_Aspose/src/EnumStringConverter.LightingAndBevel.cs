/*
 * Converts the lighting-rig, light-direction, preset-material and bevel enums to and from their
 * stored text, with every string obtained from StringTable by integer key. Each ToString method is
 * a switch expression that maps one enum member to one key. Each Parse method first switches on
 * the input length, then on one character, and only then does a full string comparison against a
 * key that the matching ToString method also uses. Unknown or null input never throws; each method
 * falls back to a fixed default member instead.
 */
using Aspose.Cells.Drawing;

internal sealed partial class EnumStringConverter
{
	/// <summary>
	/// Maps each LightRigType member to its own table string; any value outside the listed members,
	/// such as an out-of-range cast integer, gets the same key as ThreePoint, so the output is
	/// never null from this switch.
	/// </summary>
	internal static string LightRigTypeToString(LightRigType value)
	{
		// The Flat key here is the same one PresetMaterialTypeToString uses for
		// PresetMaterialType.Flat, so both enums write identical text for Flat.
		return value switch
		{
			LightRigType.LegacyFlat1 => StringTable.GetString(-301202905), 
			LightRigType.LegacyFlat2 => StringTable.GetString(-301202923), 
			LightRigType.LegacyFlat3 => StringTable.GetString(-301202821), 
			LightRigType.LegacyFlat4 => StringTable.GetString(-301202839), 
			LightRigType.LegacyNormal1 => StringTable.GetString(-301202867), 
			LightRigType.LegacyNormal2 => StringTable.GetString(-301202511), 
			LightRigType.LegacyNormal3 => StringTable.GetString(-301111429), 
			LightRigType.LegacyNormal4 => StringTable.GetString(-301202523), 
			LightRigType.LegacyHarsh1 => StringTable.GetString(-301202551), 
			LightRigType.LegacyHarsh2 => StringTable.GetString(-301202434), 
			LightRigType.LegacyHarsh3 => StringTable.GetString(-301111530), 
			LightRigType.LegacyHarsh4 => StringTable.GetString(-301202461), 
			LightRigType.ThreePoint => StringTable.GetString(-301160448), 
			LightRigType.Balanced => StringTable.GetString(-301202628), 
			LightRigType.Soft => StringTable.GetString(-301202658), 
			LightRigType.Harsh => StringTable.GetString(-301202677), 
			LightRigType.Flood => StringTable.GetString(-301202681), 
			LightRigType.Contrasting => StringTable.GetString(-301202849), 
			LightRigType.Morning => StringTable.GetString(-301202480), 
			LightRigType.Sunrise => StringTable.GetString(-301202494), 
			LightRigType.Sunset => StringTable.GetString(-301202577), 
			LightRigType.Chilly => StringTable.GetString(-301202598), 
			LightRigType.Freezing => StringTable.GetString(-301202643), 
			LightRigType.Flat => StringTable.GetString(-301306943), 
			LightRigType.TwoPoint => StringTable.GetString(-301202573), 
			LightRigType.Glow => StringTable.GetString(-301147025), 
			LightRigType.BrightRoom => StringTable.GetString(-301202603), 
			_ => StringTable.GetString(-301160448), 
		};
	}

	/// <summary>
	/// Parses direction text with an exact, case-sensitive match, since string == is ordinal; null,
	/// empty or unmatched input returns Top rather than failing.
	/// </summary>
	internal static LightRigDirectionType ParseLightRigDirectionType(string value)
	{
		if (value != null)
		{
			// Switching on length first lets each case check only the few candidates of that
			// length, so most inputs are rejected after one or two character tests.
			switch (value.Length)
			{
			// Single-character values are decided by the character alone, with no table lookup, so
			// only the four lowercase letters below are accepted here.
			case 1:
				switch (value[0])
				{
				case 't':
					return LightRigDirectionType.Top;
				case 'l':
					return LightRigDirectionType.Left;
				case 'r':
					return LightRigDirectionType.Right;
				case 'b':
					return LightRigDirectionType.Bottom;
				}
				break;
			// For two characters, the first selects a pair of candidates and full equality picks
			// one; for example, a two-character value starting with 'b' is compared against
			// BottomLeft's string, then BottomRight's, and otherwise falls through to Top.
			case 2:
				switch (value[0])
				{
				case 't':
					if (value == StringTable.GetString(-301111658))
					{
						return LightRigDirectionType.TopLeft;
					}
					if (value == StringTable.GetString(-301410845))
					{
						return LightRigDirectionType.TopRight;
					}
					break;
				case 'b':
					if (value == StringTable.GetString(-301111574))
					{
						return LightRigDirectionType.BottomLeft;
					}
					if (value == StringTable.GetString(-301455098))
					{
						return LightRigDirectionType.BottomRight;
					}
					break;
				}
				break;
			}
		}
		// Reached for null, for lengths other than 1 or 2, and for unmatched text of those
		// lengths.
		return LightRigDirectionType.Top;
	}

	/// <summary>
	/// The four diagonal members reuse the same keys that ParseLightRigDirectionType compares
	/// against, so parsing their output gives the same member back; undefined values get Top's key.
	/// </summary>
	internal static string LightRigDirectionTypeToString(LightRigDirectionType value)
	{
		return value switch
		{
			LightRigDirectionType.TopLeft => StringTable.GetString(-301111658), 
			LightRigDirectionType.Top => StringTable.GetString(-301371552), 
			LightRigDirectionType.TopRight => StringTable.GetString(-301410845), 
			LightRigDirectionType.Left => StringTable.GetString(-301432565), 
			LightRigDirectionType.Right => StringTable.GetString(-301432573), 
			LightRigDirectionType.BottomLeft => StringTable.GetString(-301111574), 
			LightRigDirectionType.Bottom => StringTable.GetString(-301371544), 
			LightRigDirectionType.BottomRight => StringTable.GetString(-301455098), 
			_ => StringTable.GetString(-301371552), 
		};
	}

	/// <summary>
	/// Parses material text with the same length-then-character narrowing; any input that finds no
	/// exact match returns WarmMatte.
	/// </summary>
	internal static PresetMaterialType ParsePresetMaterialType(string value)
	{
		if (value != null)
		{
			switch (value.Length)
			{
			// Both 11-character candidates are told apart by the character at index 7, which is
			// always in range because the length is already known to be 11.
			case 11:
				switch (value[7])
				{
				case 'a':
					if (value == StringTable.GetString(-301112140))
					{
						return PresetMaterialType.LegacyMatte;
					}
					break;
				case 'e':
					if (value == StringTable.GetString(-301112166))
					{
						return PresetMaterialType.LegacyMetal;
					}
					break;
				}
				break;
			// The five-character candidates differ at index 1, so one character test leaves a
			// single equality check.
			case 5:
				switch (value[1])
				{
				case 'a':
					if (value == StringTable.GetString(-301203310))
					{
						return PresetMaterialType.Matte;
					}
					break;
				case 'e':
					if (value == StringTable.GetString(-301203314))
					{
						return PresetMaterialType.Metal;
					}
					break;
				case 'l':
					if (value == StringTable.GetString(-301203206))
					{
						return PresetMaterialType.Clear;
					}
					break;
				}
				break;
			case 9:
				switch (value[0])
				{
				case 's':
					if (value == StringTable.GetString(-301203248))
					{
						return PresetMaterialType.SoftMetal;
					}
					break;
				case 'w':
					if (value == StringTable.GetString(-301203232))
					{
						return PresetMaterialType.WarmMatte;
					}
					break;
				}
				break;
			case 6:
				switch (value[0])
				{
				case 'd':
					if (value == StringTable.GetString(-301203429))
					{
						return PresetMaterialType.DarkEdge;
					}
					break;
				case 'p':
					if (value == StringTable.GetString(-301203416))
					{
						return PresetMaterialType.Powder;
					}
					break;
				}
				break;
			// Lengths with only one candidate skip the character test and compare the whole string
			// directly.
			case 13:
				if (value == StringTable.GetString(-301202620))
				{
					return PresetMaterialType.LegacyPlastic;
				}
				break;
			case 15:
				if (value == StringTable.GetString(-301203288))
				{
					return PresetMaterialType.LegacyWireframe;
				}
				break;
			case 7:
				if (value == StringTable.GetString(-301203210))
				{
					return PresetMaterialType.Plastic;
				}
				break;
			case 17:
				if (value == StringTable.GetString(-301203264))
				{
					return PresetMaterialType.TranslucentPowder;
				}
				break;
			case 8:
				if (value == StringTable.GetString(-301146716))
				{
					return PresetMaterialType.SoftEdge;
				}
				break;
			// Uses the same key as LightRigType.Flat in LightRigTypeToString.
			case 4:
				if (value == StringTable.GetString(-301306943))
				{
					return PresetMaterialType.Flat;
				}
				break;
			}
		}
		// The default matches the fallback key of PresetMaterialTypeToString, so an unknown value
		// written out and read back becomes WarmMatte.
		return PresetMaterialType.WarmMatte;
	}

	/// <summary>
	/// Every member's key is the same one ParsePresetMaterialType compares against for that member,
	/// so any defined value survives a write and read back unchanged.
	/// </summary>
	internal static string PresetMaterialTypeToString(PresetMaterialType value)
	{
		return value switch
		{
			PresetMaterialType.LegacyMatte => StringTable.GetString(-301112140), 
			PresetMaterialType.LegacyPlastic => StringTable.GetString(-301202620), 
			PresetMaterialType.LegacyMetal => StringTable.GetString(-301112166), 
			PresetMaterialType.LegacyWireframe => StringTable.GetString(-301203288), 
			PresetMaterialType.Matte => StringTable.GetString(-301203310), 
			PresetMaterialType.Plastic => StringTable.GetString(-301203210), 
			PresetMaterialType.Metal => StringTable.GetString(-301203314), 
			PresetMaterialType.WarmMatte => StringTable.GetString(-301203232), 
			PresetMaterialType.TranslucentPowder => StringTable.GetString(-301203264), 
			PresetMaterialType.Powder => StringTable.GetString(-301203416), 
			PresetMaterialType.DarkEdge => StringTable.GetString(-301203429), 
			PresetMaterialType.SoftEdge => StringTable.GetString(-301146716), 
			PresetMaterialType.Clear => StringTable.GetString(-301203206), 
			PresetMaterialType.Flat => StringTable.GetString(-301306943), 
			PresetMaterialType.SoftMetal => StringTable.GetString(-301203248), 
			_ => StringTable.GetString(-301203232), 
		};
	}

	/// <summary>
	/// Parses bevel text; null or unmatched input returns Circle, the same default
	/// BevelTypeToString uses.
	/// </summary>
	internal static BevelType ParseBevelType(string value)
	{
		if (value != null)
		{
			switch (value.Length)
			{
			// The three six-character candidates are separated by the character at index 2 before
			// the exact comparison.
			case 6:
				switch (value[2])
				{
				case 'r':
					if (value == StringTable.GetString(-301354248))
					{
						return BevelType.Circle;
					}
					break;
				case 'n':
					if (value == StringTable.GetString(-301203333))
					{
						return BevelType.Convex;
					}
					break;
				case 'b':
					if (value == StringTable.GetString(-301203338))
					{
						return BevelType.Riblet;
					}
					break;
				}
				break;
			// The four five-character candidates all differ at index 0, so each character leads to
			// at most one equality check.
			case 5:
				switch (value[0])
				{
				case 's':
					if (value == StringTable.GetString(-301203359))
					{
						return BevelType.Slope;
					}
					break;
				case 'c':
					if (value == StringTable.GetString(-301309529))
					{
						return BevelType.Cross;
					}
					break;
				case 'a':
					if (value == StringTable.GetString(-301203363))
					{
						return BevelType.Angle;
					}
					break;
				case 'd':
					if (value == StringTable.GetString(-301190356))
					{
						return BevelType.Divot;
					}
					break;
				}
				break;
			case 9:
				switch (value[0])
				{
				case 's':
					if (value == StringTable.GetString(-301203383))
					{
						return BevelType.SoftRound;
					}
					break;
				case 'c':
					if (value == StringTable.GetString(-301203015))
					{
						return BevelType.CoolSlant;
					}
					break;
				}
				break;
			case 12:
				if (value == StringTable.GetString(-301203434))
				{
					return BevelType.RelaxedInset;
				}
				break;
			case 8:
				if (value == StringTable.GetString(-301203031))
				{
					return BevelType.HardEdge;
				}
				break;
			case 7:
				if (value == StringTable.GetString(-301203046))
				{
					return BevelType.ArtDeco;
				}
				break;
			}
		}
		// Reached for null, for lengths without a case, or when the exact comparison fails, for
		// example a five-character value starting with a letter not listed above.
		return BevelType.Circle;
	}

	/// <summary>
	/// Keys here match those in ParseBevelType member by member; any undefined BevelType value is
	/// written with Circle's key.
	/// </summary>
	internal static string BevelTypeToString(BevelType value)
	{
		return value switch
		{
			BevelType.RelaxedInset => StringTable.GetString(-301203434), 
			BevelType.Circle => StringTable.GetString(-301354248), 
			BevelType.Slope => StringTable.GetString(-301203359), 
			BevelType.Cross => StringTable.GetString(-301309529), 
			BevelType.Angle => StringTable.GetString(-301203363), 
			BevelType.SoftRound => StringTable.GetString(-301203383), 
			BevelType.Convex => StringTable.GetString(-301203333), 
			BevelType.CoolSlant => StringTable.GetString(-301203015), 
			BevelType.Divot => StringTable.GetString(-301190356), 
			BevelType.Riblet => StringTable.GetString(-301203338), 
			BevelType.HardEdge => StringTable.GetString(-301203031), 
			BevelType.ArtDeco => StringTable.GetString(-301203046), 
			_ => StringTable.GetString(-301354248), 
		};
	}
}
