/*
 * Registers four keys, each at Priority.fzar, through base.dgdm. Its MappingBase overrides report
 * GroupRecord as the record type and Provider.alqi as the catalog type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class GbtRegistration : MappingBase
{
	static GbtRegistration()
	{
		gbtType = typeof(GroupRecord);
	}

	public GbtRegistration()
	{
	}

	public override void RegisterEntries()
	{
		// Keys are registered in the order listed. The last two are the same pair that every
		// registration class here registers.
		base.dgdm(RegistryKeys.cnja(1862386977L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862704148L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862544030L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014153L), Priority.fzar);
	}

	[SpecialName]
	public override Type GetRecordType()
	{
		return GbtRegistration.gbtType;
	}

	[SpecialName]
	protected override Type GetCatalogType()
	{
		return Provider.alqi;
	}
}
