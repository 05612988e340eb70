using System;
using System.Runtime.CompilerServices;

internal sealed partial class DefaultOperatorRegistry : RegistrationBase
{
	/// <summary>
	/// Each member is exposed to scripts as both readable and writable.
	/// </summary>
	public override void RegisterDefaults()
	{
		RegisterMember(StringTable.GetString(-320491034), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-319908534), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-319913311), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
	}

	/// <summary>
	/// Binds this registry to the host type whose members it exposes.
	/// </summary>
	static DefaultOperatorRegistry()
	{
		targetType = typeof(DefaultOperatorHost);
	}

	[SpecialName]
	public override Type TargetType()
	{
		return targetType;
	}

	[SpecialName]
	protected override Type FallbackType()
	{
		return HostObjectBinding.hdkType;
	}
}
