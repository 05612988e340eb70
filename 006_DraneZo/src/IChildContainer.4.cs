/*
 * Accepts ChildItem additions but returns its items as a list of INumberHolder.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal interface IChildContainer
{
	void AddItem(ChildItem item);

	List<INumberHolder> GetItems();
}
#pragma warning restore CS1591
