/*
 * Registers thirteen read-write entries for type kbg and reports nqv.dksi as its base type. The
 * eleventh and twelfth keys are the same two that BasicEntryMap and StandardEntryMap register, so
 * all three maps share those entries. The target type is set once, in the static constructor.
 */
using System;

internal sealed class ExtendedEntryMap : jbn
{
	private static Type targetType;

	static ExtendedEntryMap()
	{
		targetType = typeof(kbg);
	}

	public override void RegisterEntries()
	{
		acek(Strings.ablh(-248768543), pow.ReadWrite);
		acek(Strings.ablh(-248768695), pow.ReadWrite);
		acek(Strings.ablh(-248768641), pow.ReadWrite);
		acek(Strings.ablh(-249059672), pow.ReadWrite);
		acek(Strings.ablh(-248768665), pow.ReadWrite);
		acek(Strings.ablh(-248769400), pow.ReadWrite);
		acek(Strings.ablh(-249100084), pow.ReadWrite);
		acek(Strings.ablh(-248769350), pow.ReadWrite);
		acek(Strings.ablh(-249083381), pow.ReadWrite);
		acek(Strings.ablh(-248769355), pow.ReadWrite);
		acek(Strings.ablh(-249419914), pow.ReadWrite);
		acek(Strings.ablh(-248773678), pow.ReadWrite);
		acek(Strings.ablh(-249359496), pow.ReadWrite);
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
