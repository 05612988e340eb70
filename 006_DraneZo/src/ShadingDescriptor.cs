/*
 * Describes the dpe type to the jka base class. It caches typeof(dpe) statically, registers two
 * encoded names as methods, and reports zdy.gjse as its base type.
 */
using System;

internal sealed partial class ShadingDescriptor : jka
{
	static ShadingDescriptor()
	{
		fvhe = typeof(dpe);
	}

	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return fvhe;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}
}
