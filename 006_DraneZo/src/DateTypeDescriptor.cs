/*
 * Publishes the type wrg with four read-write properties named through StringTable; the static
 * constructor caches the type for ObjectType, and NullableType returns the shared
 * HostObjectBinding.hdkType.
 */
using System;

internal sealed class DateTypeDescriptor : RegistrationBase
{
	static DateTypeDescriptor()
	{
		DateTypeDescriptor.dateType = typeof(wrg);
	}

	public override void RegisterProperties()
	{
		this.anfa(StringTable.xlq(-319830439), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488131), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		this.anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ObjectType()
	{
		return DateTypeDescriptor.dateType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type NullableType()
	{
		return HostObjectBinding.hdkType;
	}

	private static readonly Type dateType;
}
