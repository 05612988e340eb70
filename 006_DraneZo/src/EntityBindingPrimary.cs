using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Binds PrimaryRecordType to the shared type; the record type is fixed once in the static
/// constructor, before any member runs.
/// </summary>
internal sealed class EntityBindingPrimary : BindingBase
{
	[SpecialName]
	public override Type GetPrimaryRecordType()
	{
		return bvxo;
	}

	[SpecialName]
	protected override Type GetSharedType()
	{
		return SharedTypes.SharedType;
	}

	static EntityBindingPrimary()
	{
		bvxo = typeof(PrimaryRecordType);
	}

	/// <summary>
	/// Registers seven keys, all ReadWrite; the last two keys are also registered by
	/// EntityBindingSecondary.
	/// </summary>
	public override void RegisterPrimaryFlags()
	{
		fvel(KeyLookup.ResolveKey(-1724246811), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1724436627), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1723970358), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1724436710), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1724029447), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1723903096), FlagMode.ReadWrite);
		fvel(KeyLookup.ResolveKey(-1724436996), FlagMode.ReadWrite);
	}
}
