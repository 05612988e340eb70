/*
 * Binds the fyi type to two string-pool names, both registered as MemberKind.ANY_NUMBER, with
 * ObjectTypes.dnij as its base type; the Dci, Hkj and Oli mappings register the same two names.
 */
using System;

internal sealed partial class FyiMapping : FormatBinderBase
{
	static FyiMapping()
	{
		FyiType = typeof(fyi);
	}
	public override void RegisterMappings()
	{
        this.bwad(StringPool.aabf(-969284929), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969442374), MemberKind.ANY_NUMBER);
	}

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
	{
		return FyiType;
	}

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType()
	{
		return ObjectTypes.dnij;
	}
}
