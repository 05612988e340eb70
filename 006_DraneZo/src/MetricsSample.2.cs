/*
 * Mutable pair of an int index and a double weight.
 */
using System;

internal sealed class MetricsSample
{
	public int Index;

	public double Weight;
}
