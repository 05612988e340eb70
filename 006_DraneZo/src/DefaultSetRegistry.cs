using System;
using System.Runtime.CompilerServices;

internal sealed partial class DefaultSetRegistry : RegistrationBase
{
	/// <summary>
	/// Registers only the two members that the other registries here also register.
	/// </summary>
	public override void RegisterDefaults()
	{
		RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
	}

	static DefaultSetRegistry()
	{
		targetType = typeof(DefaultSetHost);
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
