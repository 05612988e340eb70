/*
 * Registers seven Standard-mode members for Gzv, each name resolved from an integer key by
 * NameResolver. It reports the cached Gzv type as target and CoreTypes.DefaultType as declaring
 * type.
 */
using System;

internal sealed partial class GzvDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-685170449), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437845), Mode.Standard);
		this.AddMember(NameResolver.GetString(-684893001), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437832), Mode.Standard);
		this.AddMember(NameResolver.GetString(-684745202), Mode.Standard);
		// This key pair closes the list here and in most descriptors of this set; only Uxk
		// registers a member after it.
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
	}

	static GzvDescriptor()
	{
		GzvDescriptor.GzvType = typeof(Gzv);
	}

	public override Type TargetType
	{
		get { return GzvDescriptor.GzvType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
