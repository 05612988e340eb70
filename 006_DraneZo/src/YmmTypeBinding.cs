/*
 * Binds TypeYmm without registering any properties: Initialize is empty, so only the target type
 * and the host owner type are exposed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal sealed partial class YmmTypeBinding : TypeBindingBase
{
	static YmmTypeBinding()
	{
		targetType = typeof(TypeYmm);
	}

	public override void Initialize()
	{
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
