/*
 * Pairs an ElementKind5 with a label that is looked up once, in the constructor, from a static
 * table. The table covers the values 0 through 26. Any other value makes construction itself throw
 * KeyNotFoundException, so an existing ModeLabel always has a label.
 */
using System.Collections.Generic;

internal sealed class ModeLabel
{
	private readonly ElementKind5 mode;
	private readonly string label;

	public ModeLabel(ElementKind5 mode)
	{
		this.mode = mode;
		// The label is fixed here; GetLabel only returns this cached string.
		this.label = LookupLabel(mode);
	}

	/// <summary>
	/// This is declared after the constructor, but static initializers run before the first
	/// instance is built, so LookupLabel always sees the full table.
	/// </summary>
	private static readonly Dictionary<ElementKind5, string> labels = new Dictionary<ElementKind5, string>
	{
		{(ElementKind5)1, StringTable5.Lookup(-844737611)},
		{(ElementKind5)2, StringTable5.Lookup(-844737606)},
		{(ElementKind5)3, StringTable5.Lookup(-844735422)},
		{(ElementKind5)4, StringTable5.Lookup(-844735401)},
		{(ElementKind5)5, StringTable5.Lookup(-844735396)},
		{(ElementKind5)6, StringTable5.Lookup(-844735391)},
		{(ElementKind5)7, StringTable5.Lookup(-844735383)},
		{(ElementKind5)8, StringTable5.Lookup(-844735375)},
		{(ElementKind5)9, StringTable5.Lookup(-844735368)},
		{(ElementKind5)10, StringTable5.Lookup(-844735475)},
		{(ElementKind5)11, StringTable5.Lookup(-844735469)},
		{(ElementKind5)12, StringTable5.Lookup(-844735464)},
		{(ElementKind5)13, StringTable5.Lookup(-844739692)},
		{(ElementKind5)14, StringTable5.Lookup(-844739652)},
		{(ElementKind5)15, StringTable5.Lookup(-844735445)},
		{(ElementKind5)16, StringTable5.Lookup(-844735425)},
		{(ElementKind5)17, StringTable5.Lookup(-844735291)},
		{(ElementKind5)18, StringTable5.Lookup(-844735285)},
		{(ElementKind5)19, StringTable5.Lookup(-844735278)},
		{(ElementKind5)20, StringTable5.Lookup(-844735271)},
		{(ElementKind5)21, StringTable5.Lookup(-844735264)},
		{(ElementKind5)22, StringTable5.Lookup(-844735241)},
		{(ElementKind5)23, StringTable5.Lookup(-844735234)},
		{(ElementKind5)24, StringTable5.Lookup(-844735356)},
		{(ElementKind5)25, StringTable5.Lookup(-844735351)},
		{(ElementKind5)26, StringTable5.Lookup(-844735331)},
		{(ElementKind5)0, StringTable5.Lookup(-844735328)}
	};

	public ElementKind5 GetMode()
	{
		return mode;
	}

	public string GetLabel()
	{
		return label;
	}

	private static string LookupLabel(ElementKind5 mode)
	{
		return labels[mode];
	}
}
