/*
 * Registers only the two keys shared by every registration class, at Priority.fzar. It reports
 * UserRecord as the record type and Provider.alqi as the catalog type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class GucRegistration : MappingBase
{
	static GucRegistration()
	{
		gucType = typeof(UserRecord);
	}

	public GucRegistration()
	{
	}

	public override void RegisterEntries()
	{
		base.dgdm(RegistryKeys.cnja(1862544030L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014153L), Priority.fzar);
	}

	[SpecialName]
	public override Type GetRecordType()
	{
		return GucRegistration.gucType;
	}

	[SpecialName]
	protected override Type GetCatalogType()
	{
		return Provider.alqi;
	}
}
