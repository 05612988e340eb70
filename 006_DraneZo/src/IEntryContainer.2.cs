/*
 * Collects ContainerEntry items one at a time and returns them as a list.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal interface IEntryContainer
{
	List<ContainerEntry> GetEntries();

	void AddEntry(ContainerEntry entry);
}
#pragma warning restore CS1591
