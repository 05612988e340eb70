using System;
using System.Runtime.CompilerServices;

internal sealed partial class CatalogRegistry : RegistrationBase
{
	/// <summary>
	/// Registers two catalog members plus the two members shared with the other registries.
	/// </summary>
	public override void RegisterDefaults()
	{
		RegisterMember(StringTable.GetString(-320503596), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320600061), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
	}

	static CatalogRegistry()
	{
		targetType = typeof(CatalogHost);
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
