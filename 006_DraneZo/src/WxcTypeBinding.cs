/*
 * Binds TypeWxc with only two read-write properties, the same two keys that close the property
 * lists of the other bindings here. The static constructor stores the target type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal sealed partial class WxcTypeBinding : TypeBindingBase
{
	static WxcTypeBinding()
	{
		targetType = typeof(TypeWxc);
	}

	public override void Initialize()
	{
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
