using System;

/// <summary>
/// Covers AuditEntity and returns the common default key Defaults.epxf.
/// </summary>
internal sealed class AuditRegistrar : RegistrationBase
{
	private static readonly Type entityType;

	static AuditRegistrar()
	{
		entityType = typeof(AuditEntity);
	}

	public override void RegisterRules()
	{
		// This first key is unique to the audit entry; the other two match the pair registrar's
		// keys.
		femw(KeyLookup.bznf(179213088), RegistrationMode.Mapped);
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
