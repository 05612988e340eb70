/*
 * Describes Utn to the descriptor base and is the largest descriptor in this set.
 * RegisterDescriptors adds twelve Standard-mode members in order, each name resolved by
 * NameResolver from an integer key. TargetType reads the Utn type from a static field set once by
 * the static constructor. DeclaringType is CoreTypes.DefaultType, as in the other descriptors.
 */
using System;

internal sealed partial class UtnDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-685169960), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437723), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685121601), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437705), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437952), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437924), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437909), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437882), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437859), Mode.Standard);
		// Gzv registers this same key too.
		this.AddMember(NameResolver.GetString(-685437845), Mode.Standard);
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
	}

	/// <summary>
	/// Runs once before the type is first used, so TargetType never sees the field unset.
	/// </summary>
	static UtnDescriptor()
	{
		UtnDescriptor.UtnType = typeof(Utn);
	}

	public override Type TargetType
	{
		get { return UtnDescriptor.UtnType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
