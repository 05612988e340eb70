/*
 * Describes the plt type to the jka base class. It caches typeof(plt) in a static field, registers
 * four encoded names as methods, and reports zdy.gjse as its base type.
 */
using System;

internal sealed partial class ImageDescriptor : jka
{
	static ImageDescriptor()
	{
		fuxq = typeof(plt);
	}

	public override void RegisterOperators()
	{
		fylw(tiy.fcyj(-202181539), gkq.Method);
		fylw(tiy.fcyj(-202062142), gkq.Method);
		fylw(tiy.fcyj(-201636800), gkq.Method);
		fylw(tiy.fcyj(-202186476), gkq.Method);
	}

	public override Type __n2f9119e34cabac83f4c28049()
	{
		return fuxq;
	}

	protected override Type GetBaseType()
	{
		return zdy.gjse;
	}
}
