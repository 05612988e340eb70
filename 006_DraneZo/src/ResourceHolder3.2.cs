/*
 * Holds an rcy and a dbt and exposes them as block children. GetTables always returns an empty
 * array. GetGlyphs wraps the two values as "ColorMapEntry" and "ColorSpace" nodes, which share the
 * same two table strings.
 */
using System.Linq;

internal sealed class ResourceHolder3 : IBlockProvider
{
	private rcy primary;

	private dbt secondary;

	internal rcy GetPrimary()
	{
		return primary;
	}

	internal void SetPrimary(rcy value)
	{
		primary = value;
	}

	internal dbt GetSecondary()
	{
		return secondary;
	}

	internal void SetSecondary(dbt value)
	{
		secondary = value;
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[2]
		{
			new ChildNode(StringTable5.Lookup(-844883722), "ColorMapEntry", primary, StringTable5.Lookup(-845107458)),
			new ChildNode(StringTable5.Lookup(-844883722), "ColorSpace", secondary, StringTable5.Lookup(-845107458))
		};
	}
}
