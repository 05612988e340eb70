/*
 * A fixed set of five immutable descriptors, each holding a name, a description and a count,
 * exposed through static getters. FromCode maps a PixelKind to one of them. Each getter returns
 * the same shared instance every time, so reference equality identifies a kind.
 */
using System;

using Aspose.Diagram;

internal sealed class ObjectKindInfo
{
	private readonly string name;

	private readonly string description;

	private readonly int value;

	/// <summary>
	/// ptCount is stored as value. The five entries use 1, 3, 4, 1 and 0.
	/// </summary>
	private ObjectKindInfo(string tag, string comments, int ptCount)
	{
		name = tag;
		description = comments;
		value = ptCount;
	}

	private static readonly ObjectKindInfo primary = new ObjectKindInfo(StringTable.GetString2(-231354308), StringTable.GetString2(-231354355), 1);

	private static readonly ObjectKindInfo secondary = new ObjectKindInfo(StringTable.GetString2(-231354363), StringTable.GetString2(-231423650), 3);

	private static readonly ObjectKindInfo tertiary = new ObjectKindInfo(StringTable.GetString2(-231354347), StringTable.GetString2(-231354138), 4);

	private static readonly ObjectKindInfo auxiliary = new ObjectKindInfo(StringTable.GetString2(-231354119), StringTable.GetString2(-231354161), 1);

	private static readonly ObjectKindInfo empty = new ObjectKindInfo(StringTable.GetString2(-231354169), string.Empty, 0);

	/// <summary>
	/// Only Secondary, Auxiliary and Primary are mapped, and any other PixelKind value throws
	/// InvalidOperationException. The tertiary and empty entries are reachable only through their
	/// own getters.
	/// </summary>
	internal static ObjectKindInfo FromCode(PixelKind type)
	{
		PixelKind kind = type;
		switch (kind)
		{
		case PixelKind.Secondary:
			return GetSecondary();
		case PixelKind.Auxiliary:
			return GetAuxiliary();
		case PixelKind.Primary:
			return GetPrimary();
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231354155));
		}
	}

	internal static ObjectKindInfo GetPrimary()
	{
		return primary;
	}

	internal static ObjectKindInfo GetSecondary()
	{
		return secondary;
	}

	internal static ObjectKindInfo GetTertiary()
	{
		return tertiary;
	}

	internal static ObjectKindInfo GetAuxiliary()
	{
		return auxiliary;
	}

	internal static ObjectKindInfo GetEmpty()
	{
		return empty;
	}

	internal string GetName()
	{
		return name;
	}

	internal string GetDescription()
	{
		return description;
	}

	internal int GetValue()
	{
		return value;
	}
}
