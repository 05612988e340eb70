/*
 * Registers four decoded property names as read-write for VersionSetting under the root type.
 * Create intercepts two named operations on the target: one reads a string and resolves it by
 * name, and the other writes the first argument's text.
 */
using System;

internal sealed class MakFunctionHandler : PropertyBindingBase
{
	private static readonly Type MakType;

	static MakFunctionHandler()
	{
		MakType = typeof(VersionSetting);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580917201), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580704460), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
	}

	public override Type ComponentType()
	{
		return MakType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}

	/// <summary>
	/// The cast throws if the target's value is not a VersionSetting. The write branch needs at
	/// least one argument and returns the base's empty value, and any other name goes to
	/// base.Create.
	/// </summary>
	protected override Operand Create(string name, Operand target, Operand[] arguments)
	{
		VersionSetting m = (VersionSetting)target.GetValue();
		if (name == StringDecoder2.GetString(1581204329))
		{
			return ResolveByName(m.ReadString());
		}
		if (name == StringDecoder2.GetString(1581204345))
		{
			m.WriteString(arguments[0].ToString());
			return GetEmptyValue();
		}
		return base.Create(name, target, arguments);
	}
}
