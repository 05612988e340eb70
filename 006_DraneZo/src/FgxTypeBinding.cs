/*
 * Registers five read-write properties for the TypeFgx binding, each keyed by a resource-string
 * lookup. The static constructor stores the bound type, which AttributeTarget returns, and
 * OwnerType always reports TypeBindingHost.HostType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal sealed partial class FgxTypeBinding : TypeBindingBase
{
	static FgxTypeBinding()
	{
		targetType = typeof(TypeFgx);
	}

	public override void Initialize()
	{
		AddProperty(ResourceStrings.GetString(1536599650), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1536887450), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1536599669), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1537115210), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1536600223), PropertyFlags.ReadWrite);
	}

	public override Type AttributeTarget
	{
		get
		{
			return targetType;
		}
	}

	protected override Type OwnerType
	{
		get
		{
			return TypeBindingHost.HostType;
		}
	}
}
