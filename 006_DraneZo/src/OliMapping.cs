/*
 * Binds the oli type to two string-pool names, both registered as MemberKind.ANY_NUMBER, with
 * ObjectTypes.dnij as its base type; the pair matches the one in the Fyi mapping.
 */
using System;

internal sealed partial class OliMapping : FormatBinderBase
{
	static OliMapping()
	{
		OliType = typeof(oli);
	}
	public override void RegisterMappings()
	{
        this.bwad(StringPool.aabf(-969284929), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969442374), MemberKind.ANY_NUMBER);
	}

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
	{
		return OliType;
	}

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType()
	{
		return ObjectTypes.dnij;
	}
}
