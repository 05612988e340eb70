/*
 * Registers one read-write member for deu values. DispatchCall reads ayor for the getter name and
 * writes the first argument's string form to ayor for the setter name. Every call except the
 * getter is also passed on to the base handler.
 */
using System;

internal sealed partial class ValueAttributeProxy : InvokeBinderBase
{
	static ValueAttributeProxy()
	{
		ValueAttributeProxy.valueType = typeof(deu);
	}

	public override void RegisterMethods()
	{
		base.crpy(StringTable.zlf(-881566189), RegistrationKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override Type ManagedType()
	{
		return ValueAttributeProxy.valueType;
	}

	protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
	{
		deu attribute = (deu)target.zoz();
		if (name == StringTable.zlf(-881565981))
		{
			return this.dhpa(attribute.ayor);
		}
		if (name == StringTable.zlf(-881565961))
		{
			attribute.ayor = arguments[0].ToString();
		}
		return base.DispatchCall(name, target, arguments);
	}
}
