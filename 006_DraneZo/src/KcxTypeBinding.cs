/*
 * Binds ShapeTypeSource. The static constructor stores that type for AttributeTarget to return,
 * and Initialize registers four read-write properties. The last two use the same keys that close
 * the property lists of the other bindings here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Extensions.Logging;
internal sealed partial class KcxTypeBinding : TypeBindingBase
{
	static KcxTypeBinding()
	{
		targetType = typeof(ShapeTypeSource);
	}

	public override void Initialize()
	{
		AddProperty(ResourceStrings.GetString(1536599091), PropertyFlags.ReadWrite);
		AddProperty(ResourceStrings.GetString(1536207749), PropertyFlags.ReadWrite);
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
