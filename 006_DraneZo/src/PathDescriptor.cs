/*
 * Describes the jqe type to the jka base class. It caches typeof(jqe) in a static field, registers
 * four encoded names as methods, and reports zdy.gjse as its base type.
 */
using System;

internal sealed partial class PathDescriptor : jka
{
	static PathDescriptor()
	{
		ftlb = typeof(jqe);
	}

	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-201676094), gkq.Method);
		fylw(tiy.fcyj(-202186490), gkq.Method);
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return ftlb;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}
}
