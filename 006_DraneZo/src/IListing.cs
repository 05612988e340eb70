/*
 * Tracks named handler lists: Add stores a name with its HandlerRef list, and the other members
 * report the names and whether the listing is empty.
 */
using System.Collections.Generic;

internal interface IListing
{
	bool IsEmpty();

	string[] GetNames();

	void Add(string name, List<HandlerRef> handlers);
}
