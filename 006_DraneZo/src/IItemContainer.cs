/*
 * Gets or replaces the whole list of ibz items at once.
 */
using System.Collections.Generic;

internal interface IItemContainer
{
	List<ibz> Items();

	void Items(List<ibz> annotations);
}
