/*
 * Registers seven named read-write members for dne objects, owned by the host object bridge's
 * type. DispatchCall unwraps the target to dne. For the getter name it returns bany's result, and
 * for the setter name it passes the first argument's string form to banz. Every other name is
 * deferred to the base class.
 */
using System;

internal sealed partial class ElementProxyBinding : TypeRegistrationBase
{
	static ElementProxyBinding()
	{
		ElementProxyBinding.documentType = typeof(dne);
	}

	public override void RegisterMethods()
	{
		base.crpy(StringTable.zlf(-881566189), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-880884267), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-881073038), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-880881510), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-881738377), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override Type ManagedType()
	{
		return ElementProxyBinding.documentType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override Type OwnerType()
	{
		return HostObjectBridge.objectType;
	}

	protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
	{
		dne document = (dne)target.zoz();
		if (name == StringTable.zlf(-881565981))
		{
			return this.dhpa(document.bany());
		}
		if (name == StringTable.zlf(-881565961))
		{
			// The setter case returns dhov's value here, so the base handler never sees this call.
			document.banz(arguments[0].ToString());
			return this.dhov();
		}
		return base.DispatchCall(name, target, arguments);
	}
}
