/*
 * Registers five read-write entries for type lho with nqv.dksi as its base type. The last two keys
 * are the same pair that BasicEntryMap registers.
 */
using System;

internal sealed class StandardEntryMap : jbn
{
	private static Type targetType;

	static StandardEntryMap()
	{
		targetType = typeof(lho);
	}

	public override void RegisterEntries()
	{
		acek(Strings.ablh(-248774583), pow.ReadWrite);
		acek(Strings.ablh(-248672795), pow.ReadWrite);
		acek(Strings.ablh(-248770669), pow.ReadWrite);
		acek(Strings.ablh(-249419914), pow.ReadWrite);
		acek(Strings.ablh(-248773678), pow.ReadWrite);
	}

	public override Type GetTargetType()
	{
		return targetType;
	}

	protected override Type GetBaseType()
	{
		return nqv.dksi;
	}
}
