/*
 * Binds ContainerTypeSource. The static constructor records that type before first use and
 * AttributeTarget hands it back. Initialize registers five read-write properties keyed by
 * resource-string lookups, and OwnerType reports TypeBindingHost.HostType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal sealed partial class OzrTypeBinding : TypeBindingBase
{
	static OzrTypeBinding()
	{
		targetType = typeof(ContainerTypeSource);
	}

	public override void Initialize()
	{
		AddProperty(ResourceStrings.GetString(1536604920), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1536604887), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1536604888), PropertyFlags.ReadWrite);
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
