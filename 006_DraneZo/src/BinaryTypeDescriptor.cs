/*
 * Publishes the type lwb with four read-write properties named through StringTable; the static
 * constructor caches the type for ObjectType, and NullableType returns the shared
 * HostObjectBinding.hdkType.
 */
using System;

internal sealed class BinaryTypeDescriptor : RegistrationBase
{
	static BinaryTypeDescriptor()
	{
		BinaryTypeDescriptor.binaryType = typeof(lwb);
	}

	public override void RegisterProperties()
	{
		this.anfa(StringTable.xlq(-320488186), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320155787), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ObjectType()
	{
		return BinaryTypeDescriptor.binaryType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type NullableType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type binaryType;
}
