/// <summary>
/// Describes an option with no tables or glyphs, returning fresh empty arrays, and for each of its
/// two labels picks one of two looked-up strings by the isReversed flag fixed at construction.
/// </summary>
internal sealed class OptionSet3 : IBlockProvider, INamed2
{
	private bool isReversed;

	public OptionSet3(bool isReversed)
	{
		this.isReversed = isReversed;
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[0];
	}

	public string GetDisplayLabel()
	{
		if (isReversed)
		{
			return StringTable5.Lookup(-844711448);
		}
		return StringTable5.Lookup(-844729282);
	}

	public string GetLabel()
	{
		if (isReversed)
		{
			return StringTable5.Lookup(-844736497);
		}
		return StringTable5.Lookup(-844755877);
	}
}
