using System;

/// <summary>
/// Covers PairEntity, with the same default key as its sibling registrars.
/// </summary>
internal sealed class PairRegistrar : RegistrationBase
{
	private static readonly Type entityType;

	static PairRegistrar()
	{
		entityType = typeof(PairEntity);
	}

	public override void RegisterRules()
	{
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
