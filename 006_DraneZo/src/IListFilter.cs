/*
 * Contract for filtering, matching and slicing lists of change records, some starting from an
 * index, and for registering change sources under keys.
 */
using System.Collections.Generic;

internal interface IListFilter : IContentNode, Region
{
	List<IChangeRecord> Filter(List<IChangeRecord> records);

	List<IChangeRecord> FilterFrom(List<IChangeRecord> records, int start);

	string GetKey(ChangeSource source);

	void Register(ChangeSource source, ChangeKey key);

	bool Matches(List<IChangeRecord> records);

	bool MatchesAt(List<IChangeRecord> records, int index);

	List<IChangeRecord> Slice(List<IChangeRecord> records, int start, int count);
}
