/*
 * Holds two weak references, which don't keep their targets alive, plus a HandleOwner.
 */
using System;

internal sealed class WeakHandlePair
{
	public WeakReference First;

	public WeakReference Second;

	public HandleOwner Owner;
}
