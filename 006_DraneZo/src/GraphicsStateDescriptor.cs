/*
 * Describes the qtr type to the jka base class. It caches typeof(qtr) statically, registers two
 * encoded names as methods, and reports zdy.gjse as its base type.
 */
using System;

internal sealed partial class GraphicsStateDescriptor : jka
{
	static GraphicsStateDescriptor()
	{
		fthu = typeof(qtr);
	}

	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return fthu;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}
}
