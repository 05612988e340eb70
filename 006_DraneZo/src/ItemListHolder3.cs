/*
 * Owns one list of iwl items, created empty; GetItems returns that same live list, not a copy.
 */
using System.Collections.Generic;

internal sealed class ItemListHolder3
{
	private global::System.Collections.Generic.List<iwl> items = new global::System.Collections.Generic.List<iwl>();

	public global::System.Collections.Generic.List<iwl> GetItems()
	{
		return items;
	}
}
