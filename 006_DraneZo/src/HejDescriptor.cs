/*
 * Describes hej to RegistrationBase. The static constructor caches typeof(hej) for WrappedType,
 * and RegisterMetadata passes three StringTable names to anfa as read-write.
 */
using System;
internal sealed partial class HejDescriptor : RegistrationBase
{
	static HejDescriptor()
	{
		bmua = typeof(hej);
	}

	public override void RegisterMetadata()
	{
		// This is the same three-name list as EspDescriptor, in the same order.
		anfa(StringTable.xlq(-319894427), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bmua;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
