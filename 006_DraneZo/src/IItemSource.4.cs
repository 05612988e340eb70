/*
 * Exposes items through IReadOnlyList<vhh>, giving callers indexed, count-aware read access.
 */
using System.Collections.Generic;

internal interface IItemSource
{
	IReadOnlyList<vhh> GetItems();
}
