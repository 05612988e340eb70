/*
 * Registers nineteen keys with MappingBase through base.dgdm, all at Priority.fzar. It reports
 * ItemRecord as its record type and Provider.alqi as its catalog type. The static constructor
 * caches the record type in a static field, so GetRecordType returns the same Type object on each
 * call.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class GqeRegistration : MappingBase
{
	static GqeRegistration()
	{
		// Runs once before the class is first used, so the field is set before any override reads
		// it.
		gqeType = typeof(ItemRecord);
	}

	public GqeRegistration()
	{
	}

	public override void RegisterEntries()
	{
		// Each number is converted by RegistryKeys.cnja one at a time, and the call order here is
		// the registration order.
		base.dgdm(RegistryKeys.cnja(1863014643L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862918627L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014638L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014552L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014855L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014537L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014564L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014486L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014477L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014520L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014422L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014400L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014461L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014902L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862691561L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862375798L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862544030L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014153L), Priority.fzar);
		// Unlike the other registrations, one more key follows the shared pair 1862544030 and
		// 1863014153.
		base.dgdm(RegistryKeys.cnja(1863014445L), Priority.fzar);
	}

	[SpecialName]
	public override Type GetRecordType()
	{
		return GqeRegistration.gqeType;
	}

	[SpecialName]
	protected override Type GetCatalogType()
	{
		return Provider.alqi;
	}
}
