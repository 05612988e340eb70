/*
 * Describes DescribedEntity: the static constructor fixes its type once, RegisterMembers registers
 * seven names fetched from StringTable in default mode, and ParentType links it to the base entity
 * type.
 */
using System;

internal sealed class RegisteredTypeDescriptor : TypeDescriptorBase
{
	/// <summary>
	/// Runs before the first instance is created, so DescribedType reads an already assigned value.
	/// </summary>
	static RegisteredTypeDescriptor()
	{
		describedType = typeof(DescribedEntity);
	}

	public override void RegisterMembers()
	{
		Register(StringTable.Get(-1466493779), RegistrationMode.Default);
		Register(StringTable.Get(-1466193236), RegistrationMode.Default);
		Register(StringTable.Get(-1466729119), RegistrationMode.Default);
		Register(StringTable.Get(-1466193253), RegistrationMode.Default);
		Register(StringTable.Get(-1466846430), RegistrationMode.Default);
		Register(StringTable.Get(-1466808354), RegistrationMode.Default);
		Register(StringTable.Get(-1466192067), RegistrationMode.Default);
	}

	public override Type DescribedType
	{
		get
		{
			return describedType;
		}
	}

	protected override Type ParentType
	{
		get
		{
			return KnownTypes.BaseEntityType;
		}
	}
}
