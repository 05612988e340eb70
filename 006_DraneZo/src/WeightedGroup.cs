/*
 * Group of items with a single float weight.
 */
using System.Collections.Generic;

internal sealed class WeightedGroup
{
	private float weight;

	private List<aadj> items;
}
