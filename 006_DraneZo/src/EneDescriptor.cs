/*
 * Describes ene to RegistrationBase. The static constructor caches typeof(ene) for WrappedType,
 * and RegisterMetadata passes two StringTable names to anfa as read-write.
 */
using System;

internal sealed partial class EneDescriptor : RegistrationBase
{
	static EneDescriptor()
	{
		bgrz = typeof(ene);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bgrz;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
