/*
 * Registers two read-write entries for type tmf and reports nqv.dksi as its base type.
 */
using System;

internal sealed class BasicEntryMap : jbn
{
	private static Type targetType;

	static BasicEntryMap()
	{
		targetType = typeof(tmf);
	}

	public override void RegisterEntries()
	{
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
