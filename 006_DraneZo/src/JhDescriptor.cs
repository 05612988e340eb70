/*
 * Describes Jh with five Standard-mode members named through NameResolver keys. The Jh type,
 * cached by the static constructor, is the target and CoreTypes.DefaultType the declaring type.
 */
using System;

internal sealed partial class JhDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-685425598), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685425571), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685425566), Mode.Standard);
		// These two keys are the pair that every descriptor in this set registers.
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
	}

	static JhDescriptor()
	{
		JhDescriptor.JhType = typeof(Jh);
	}

	public override Type TargetType
	{
		get { return JhDescriptor.JhType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
