using System;
using System.Runtime.CompilerServices;

internal sealed partial class CoreRegistrar : RegistrarBase
{
	static CoreRegistrar()
	{
		// Assigned once in the static constructor, so HandlerType returns the same Type for every
		// instance.
		gflh = typeof(CoreHandler);
	}

	public override void __nec8ee90868633554c188ecae()
	{
		// All six entries use ReadWrite. The last two keys also appear in ExtendedRegistrar, so
		// both registrars claim those entries.
		bfre(HandleLookup.gbiv(1123090266), RegistrationMode.ReadWrite);
		bfre(HandleLookup.gbiv(1123090248), RegistrationMode.ReadWrite);
		bfre(HandleLookup.gbiv(1123090296), RegistrationMode.ReadWrite);
		bfre(HandleLookup.gbiv(1123090281), RegistrationMode.ReadWrite);
		bfre(HandleLookup.gbiv(1123634502), RegistrationMode.ReadWrite);
		bfre(HandleLookup.gbiv(1123085784), RegistrationMode.ReadWrite);
	}

	[SpecialName]
	public override Type HandlerType()
	{
		return gflh;
	}

	[SpecialName]
	protected override Type ReferencedType()
	{
		// Same referenced type as CoreRegistrar.
		return TypeCatalog.dxxk;
	}
}
