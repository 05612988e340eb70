/*
 * Registers two named read-write members for eei objects and reports the host object bridge's type
 * as their owner. Call handling is left to the base class.
 */
using System;

internal sealed partial class ElementStylesBinding : TypeRegistrationBase
{
	static ElementStylesBinding()
	{
		ElementStylesBinding.elementType = typeof(eei);
	}

	public override void RegisterMethods()
	{
		base.crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
		base.crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override Type ManagedType()
	{
		return ElementStylesBinding.elementType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override Type OwnerType()
	{
		return HostObjectBridge.objectType;
	}
}
