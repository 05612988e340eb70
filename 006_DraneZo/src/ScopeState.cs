/*
 * Per-scope state kept as a chain through Parent. A root starts at depth 1 with one mapping. A
 * child copies its parent's mappings list by list, so edits stay local, and starts with an empty
 * Buffer.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class ScopeState
{
	public ScopeState Parent;
    public NullableText Current;
    public Dictionary<NullableText, List<NullableText>> Mappings =
		new Dictionary<NullableText, List<NullableText>>();

	public StringBuilder Buffer = new StringBuilder();

	public int Depth;

	public ScopeState()
	{
		Current = NullableText.Null;
		Mappings.Add(Config2.MarkerKeys.MarkerKey5, new List<NullableText> { Config2.MarkerKeys.MarkerKey8 });
		Depth = 1;
	}

	public ScopeState(ScopeState other)
	{
		Parent = other;
		Current = other.Current;
		foreach (var item in other.Mappings)
		{
			Mappings.Add(item.Key, new List<NullableText>(item.Value));
		}
		Depth = other.Depth;
	}
}
