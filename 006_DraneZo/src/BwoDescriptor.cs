/*
 * Describes Bwo to the descriptor base: RegisterDescriptors adds three Standard-mode members whose
 * names come from NameResolver keys. TargetType returns the Bwo type cached once by the static
 * constructor.
 */
using System;

internal sealed partial class BwoDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-685437208), Mode.Standard);
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
	}

	static BwoDescriptor()
	{
		BwoDescriptor.BwoType = typeof(Bwo);
	}

	public override Type TargetType
	{
		get { return BwoDescriptor.BwoType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
