using System;

/// <summary>
/// Registers three mapped fields for RecordEntity; two of the keys are shared with the pair and
/// audit registrars.
/// </summary>
internal sealed class RecordRegistrar : RegistrationBase
{
	private static readonly Type entityType;

	static RecordRegistrar()
	{
		entityType = typeof(RecordEntity);
	}

	/// <summary>
	/// Registers the two mapped fields this entity shares with the record and audit registrars.
	/// </summary>
	public override void RegisterRules()
	{
		// Each call passes a numeric key through KeyLookup.bznf and marks that field Mapped.
		femw(KeyLookup.bznf(178263940), RegistrationMode.Mapped);
		femw(KeyLookup.bznf(179281493), RegistrationMode.Mapped);
		femw(KeyLookup.bznf(178651431), RegistrationMode.Mapped);
	}

	public override System.Type GetEntityType()
	{
		return entityType;
	}

	protected override System.Type GetBackingKey()
	{
		return Defaults.epxf;
	}
}
