/*
 * Returns a List of vhx entries and appends one entry at a time.
 */
using System.Collections.Generic;

internal interface IEntryCollection2
{
	List<vhx> GetEntries();

	void AddEntry(vhx entry);
}
