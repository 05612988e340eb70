/*
 * Describes jrl to RegistrationBase. The static constructor caches typeof(jrl) for WrappedType,
 * and RegisterMetadata passes two StringTable names to anfa as read-write.
 */
using System;
internal sealed partial class JrlDescriptor : RegistrationBase
{
	static JrlDescriptor()
	{
		bitk = typeof(jrl);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bitk;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
