/*
 * Describes tar to RegistrationBase. The static constructor caches typeof(tar) for WrappedType,
 * and RegisterMetadata passes eight StringTable names to anfa as read-write.
 */
using System;
internal sealed partial class TarDescriptor : RegistrationBase
{
	static TarDescriptor()
	{
		biop = typeof(tar);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-320490860), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320268703), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320599022), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320006246), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-319817864), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320490843), AccessLevel.ReadWrite);
		// These last two names are the same pair that the bkm, ene, jrl and lkb descriptors
		// register.
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return biop;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
