/*
 * Publishes the type inq with three read-write properties named through StringTable; the static
 * constructor caches the type for ObjectType, and NullableType returns the shared
 * HostObjectBinding.hdkType.
 */
using System;

internal sealed class ValueTypeDescriptor : RegistrationBase
{
	static ValueTypeDescriptor()
	{
		ValueTypeDescriptor.valueType = typeof(inq);
	}

	public override void RegisterProperties()
	{
		this.anfa(StringTable.xlq(-320488186), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ObjectType()
	{
		return ValueTypeDescriptor.valueType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type NullableType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type valueType;
}
