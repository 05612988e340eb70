/*
 * Describes Uxk with seven Standard-mode members named through NameResolver keys. The cached Uxk
 * type is the target and CoreTypes.DefaultType the declaring type.
 */
using System;

internal sealed partial class UxkDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-685425500), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685169888), Mode.Standard);
		// Gzv registers this key as well.
		this.AddMember(NameResolver.GetString(-684893001), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685425483), Mode.Standard);
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
		// Unlike the other descriptors, one member follows the shared pair.
		this.AddMember(NameResolver.GetString(-685425466), Mode.Standard);
	}

	static UxkDescriptor()
	{
		UxkDescriptor.UxkType = typeof(Uxk);
	}

	public override Type TargetType
	{
		get { return UxkDescriptor.UxkType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
