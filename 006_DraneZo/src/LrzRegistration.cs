/*
 * Registers seven keys at Priority.fzar with MappingBase and reports LedgerRecord as the record
 * type and Provider.alqi as the catalog type. The static constructor fills the type field before
 * any override can return it.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class LrzRegistration : MappingBase
{
	static LrzRegistration()
	{
		lrzType = typeof(LedgerRecord);
	}

	public LrzRegistration()
	{
	}

	public override void RegisterEntries()
	{
		base.dgdm(RegistryKeys.cnja(1863010252L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863010298L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862587292L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863010273L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863010197L), Priority.fzar);
		// This closing pair of keys is the same pair that every registration class registers.
		base.dgdm(RegistryKeys.cnja(1862544030L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014153L), Priority.fzar);
	}

	[SpecialName]
	public override Type GetRecordType()
	{
		return LrzRegistration.lrzType;
	}

	[SpecialName]
	protected override Type GetCatalogType()
	{
		return Provider.alqi;
	}
}
