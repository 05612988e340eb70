/*
 * Describes Tti with five Standard-mode members whose names NameResolver returns for integer keys.
 * TargetType gives the Tti type stored once in the static constructor.
 */
using System;

internal sealed partial class TtiDescriptor : DescriptorBase
{
	public override void RegisterDescriptors()
	{
		this.AddMember(NameResolver.GetString(-685437060), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685561361), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685438294), Mode.Standard);
		// The same two closing keys that Jh and Bwo also end with.
		this.AddMember(NameResolver.GetString(-684952635), Mode.Standard);
		this.AddMember(NameResolver.GetString(-685437222), Mode.Standard);
	}

	static TtiDescriptor()
	{
		TtiDescriptor.TtiType = typeof(Tti);
	}

	public override Type TargetType
	{
		get { return TtiDescriptor.TtiType; }
	}

	protected override Type DeclaringType
	{
		get { return CoreTypes.DefaultType; }
	}
}
