/*
 * Holds two weak references, which let their targets be collected, plus a Target field.
 */
using System;

internal sealed class WeakPair {
	public WeakReference First;
	public WeakReference Second;
	public mr Target;
}
