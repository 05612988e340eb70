/*
 * Publishes the type nij with three read-write properties named through StringTable; the static
 * constructor caches the type for ObjectType, and NullableType returns the shared
 * HostObjectBinding.hdkType.
 */
using System;

internal sealed class NumericTypeDescriptor : RegistrationBase
{
	static NumericTypeDescriptor()
	{
		NumericTypeDescriptor.numericType = typeof(nij);
	}

	public override void RegisterProperties()
	{
		this.anfa(StringTable.xlq(-320188138), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ObjectType()
	{
		return NumericTypeDescriptor.numericType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type NullableType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type numericType;
}
