/*
 * Binds the hkj type to seven string-pool names, each registered as MemberKind.ANY_NUMBER, and
 * reports ObjectTypes.dnij as its base type. GetTargetType returns the type that the static
 * constructor stored.
 */
using System;

internal sealed partial class HkjMapping : FormatBinderBase
{
	static HkjMapping()
	{
		HkjType = typeof(hkj);
	}
	public override void RegisterMappings()
	{
        this.bwad(StringPool.aabf(-969107215), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969444038), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-968932762), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969444149), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969235137), MemberKind.ANY_NUMBER);
        // These last two names are the same pair that the Dci, Fyi and Oli mappings register.
        this.bwad(StringPool.aabf(-969284929), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969442374), MemberKind.ANY_NUMBER);
	}

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
	{
		return HkjType;
	}

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType()
	{
		return ObjectTypes.dnij;
	}
}
