/*
 * Mutable slot holding two objects and an integer index.
 */
using System;

internal sealed class PairSlot {
	public Object First;
	public Object Second;
	public int Index;
}
