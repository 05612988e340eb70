/// <summary>
/// Contract that maps pattern elements to unsigned ids, links ids together, and adds entries.
/// </summary>
internal interface IIdTable2
{
	uint GetId(PatternElement element);

	void Link(uint sourceId, uint targetId);

	PatternElement GetEntry(uint id);

	PatternElement Lookup(uint id);

	PatternElement Add(PatternSource source, uint id);
}
