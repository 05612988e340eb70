/*
 * Describes the iks type to the jka base class. The static constructor caches typeof(iks),
 * RegisterOperators registers three encoded names as methods, and GetBaseType reports zdy.gjse.
 */
using System;

internal sealed partial class FontDescriptor : jka
{
	static FontDescriptor()
	{
		fxib = typeof(iks);
	}

	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-201919715), gkq.Method);
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return fxib;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}
}
