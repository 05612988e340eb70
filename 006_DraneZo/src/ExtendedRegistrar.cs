using System;
using System.Runtime.CompilerServices;

internal sealed partial class ExtendedRegistrar : RegistrarBase
{
	static ExtendedRegistrar()
	{
		gims = typeof(ExtendedHandler);
	}

	public override void __nec8ee90868633554c188ecae()
	{
		// These two keys repeat the last two registered by CoreRegistrar, also with ReadWrite.
		bfre(HandleLookup.gbiv(1123634502), RegistrationMode.ReadWrite);
		bfre(HandleLookup.gbiv(1123085784), RegistrationMode.ReadWrite);
	}

	[SpecialName]
	public override Type HandlerType()
	{
		return gims;
	}

	[SpecialName]
	protected override Type ReferencedType()
	{
		return TypeCatalog.dxxk;
	}
}
