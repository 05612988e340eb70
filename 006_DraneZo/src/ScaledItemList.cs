/*
 * Sealed class that holds a float factor and a private list of ddu items.
 */
using System.Collections.Generic;

internal sealed class ScaledItemList
{
	private float factor;

	private List<ddu> items;
}
