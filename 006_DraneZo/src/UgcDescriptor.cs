/*
 * Describes Ugc with just the two member names registered by all the descriptors here. The target
 * is the cached Ugc type and the declaring type is CoreTypes.DefaultType.
 */
using System;

internal sealed partial class UgcDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
	}

	static UgcDescriptor()
	{
		UgcDescriptor.UgcType = typeof(Ugc);
	}

	public override Type TargetType
	{
		get { return UgcDescriptor.UgcType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
