/*
 * Registers three keys at Priority.fzar and reports AccountRecord as the record type and
 * Provider.alqi as the catalog type, like the other MappingBase registrations.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class VnbRegistration : MappingBase
{
	static VnbRegistration()
	{
		vnbType = typeof(AccountRecord);
	}

	public VnbRegistration()
	{
	}

	public override void RegisterEntries()
	{
		// This is the one key unique to this class, and it is registered ahead of the shared pair.
		base.dgdm(RegistryKeys.cnja(1862643944L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862544030L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014153L), Priority.fzar);
	}

	[SpecialName]
	public override Type GetRecordType()
	{
		return VnbRegistration.vnbType;
	}

	[SpecialName]
	protected override Type GetCatalogType()
	{
		return Provider.alqi;
	}
}
