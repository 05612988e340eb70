/*
 * Keeps resource providers in a list that can be read and appended to.
 */
using System.Collections.Generic;

internal interface IEntryContainer
{
	List<IResourceProvider> GetEntries();
	void AddEntry(IResourceProvider featureTag);
}
