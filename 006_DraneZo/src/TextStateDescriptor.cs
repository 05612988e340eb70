using System;

internal sealed partial class TextStateDescriptor : jka
{
	static TextStateDescriptor()
	{
		fssw = typeof(lxd);
	}

	/// <summary>
	/// Registers the two names that every descriptor in this set shares.
	/// </summary>
	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return fssw;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}
}
