using System;
using System.Runtime.CompilerServices;

internal sealed partial class StackOperatorRegistry : RegistrationBase
{
	[SpecialName]
	public override Type TargetType()
	{
		return targetType;
	}

	public override void RegisterDefaults()
	{
		RegisterMember(StringTable.GetString(-320842598), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320007593), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-319830301), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320144639), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320501396), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
		RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
	}

	/// <summary>
	/// Handles two named operations directly: one returns the host value, the other sets it from
	/// the first argument's string form; every other name goes to the base.
	/// </summary>
	protected override ScriptValue InvokeOperation(string name, ScriptValue target, ScriptValue[] arguments)
	{
		StackOperatorHost host = (StackOperatorHost)target.GetObject();
		if (!(name == StringTable.GetString(-320842582)))
		{
			if (!(name == StringTable.GetString(-320842682)))
			{
				return base.InvokeOperation(name, target, arguments);
			}
			// Needs at least one argument; an empty array throws.
			host.SetValue(arguments[0].ToString());
			return CreateEmptyResult();
		}
		return CreateResult(host.GetValue());
	}

	[SpecialName]
	protected override Type FallbackType()
	{
		return HostObjectBinding.hdkType;
	}

	static StackOperatorRegistry()
	{
		targetType = typeof(StackOperatorHost);
	}
}
