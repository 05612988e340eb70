/*
 * Describes prz to RegistrationBase. The static constructor caches typeof(prz) for WrappedType,
 * and RegisterMetadata passes two StringTable names to anfa as read-write.
 */
using System;
internal sealed partial class PrzDescriptor : RegistrationBase
{
	static PrzDescriptor()
	{
		bmtz = typeof(prz);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-320475760), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320597406), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bmtz;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
