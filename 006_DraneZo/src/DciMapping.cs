/*
 * Binds the dci type to five string-pool names, each registered as MemberKind.ANY_NUMBER, and
 * reports ObjectTypes.dnij as its base type.
 */
using System;

internal sealed partial class DciMapping : FormatBinderBase
{
	/// <summary>
	/// Runs before the first instance is built, so GetTargetType finds DciType already set.
	/// </summary>
	static DciMapping()
	{
		DciType = typeof(dci);
	}
	public override void RegisterMappings()
	{
        this.bwad(StringPool.aabf(-969420818), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969121965), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-968930665), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969284929), MemberKind.ANY_NUMBER);
        this.bwad(StringPool.aabf(-969442374), MemberKind.ANY_NUMBER);
	}

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType()
	{
		return DciType;
	}

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType()
	{
		return ObjectTypes.dnij;
	}
}
