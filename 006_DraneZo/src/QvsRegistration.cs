/*
 * Registers six keys at Priority.fzar: four specific to this class, followed by the shared pair.
 * It reports OrderRecord as the record type and Provider.alqi as the catalog type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class QvsRegistration : MappingBase
{
	static QvsRegistration()
	{
		qvsType = typeof(OrderRecord);
	}

	public QvsRegistration()
	{
	}

	public override void RegisterEntries()
	{
		// Each call resolves its number through RegistryKeys.cnja before passing the result to
		// base.dgdm.
		base.dgdm(RegistryKeys.cnja(1862640077L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862640707L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862640127L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862640720L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1862544030L), Priority.fzar);
		base.dgdm(RegistryKeys.cnja(1863014153L), Priority.fzar);
	}

	[SpecialName]
	public override Type GetRecordType()
	{
		return QvsRegistration.qvsType;
	}

	[SpecialName]
	protected override Type GetCatalogType()
	{
		return Provider.alqi;
	}
}
