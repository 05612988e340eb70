/*
 * Contract for a collection of IOperatorSource entries with options, appending and removing in
 * bulk, and a count that can also be set directly.
 */
using System.Collections.Generic;

internal interface IEntryCollection2
{
	void SetOptions(SettingsOptions options);

	void AppendEntries(List<IOperatorSource> entries);

	void RemoveEntries(List<IOperatorSource> entries);

	int GetCount();

	void SetCount(int count);
}
