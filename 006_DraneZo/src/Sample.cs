/*
 * Mutable pair of an integer index and a double weight, held by reference.
 */
using System;

internal sealed class Sample
{
	public int Index;

	public double Weight;
}
