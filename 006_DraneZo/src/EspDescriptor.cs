/*
 * Describes esp to RegistrationBase. The static constructor caches typeof(esp) for WrappedType,
 * and RegisterMetadata passes three StringTable names to anfa as read-write.
 */
using System;

internal sealed partial class EspDescriptor : RegistrationBase
{
	static EspDescriptor()
	{
		bgsa = typeof(esp);
	}

	public override void RegisterMetadata()
	{
		// The last two names here are the same pair registered by the bkm and ene descriptors.
		anfa(StringTable.xlq(-319894427), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bgsa;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
