using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Binds SecondaryRecordType to the same shared type as EntityBindingPrimary.
/// </summary>
internal sealed class EntityBindingSecondary : BindingBase
{
	[SpecialName]
	public override Type GetSecondaryRecordType()
	{
		return bvxp;
	}

	[SpecialName]
	protected override Type GetSecondarySharedType()
	{
		return SharedTypes.SharedType;
	}

	static EntityBindingSecondary()
	{
		bvxp = typeof(SecondaryRecordType);
	}

	/// <summary>
	/// Registers only two keys, both also listed in EntityBindingPrimary, with the same ReadWrite
	/// mode.
	/// </summary>
	public override void RegisterSecondaryFlags()
	{
		fvel(KeyLookup.ResolveKey(-1723903096), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1724436996), FlagMode.ReadWrite);
	}
}
