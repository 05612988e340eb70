using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Exposes two sources as named table pairs and exposes no glyphs.
/// </summary>
internal sealed class PropertyProvider2 : IBlockProvider
{
	private PrimaryChild firstSource;

	private SecondarySource secondSource;

	internal PrimaryChild GetFirstSource()
	{
		return firstSource;
	}

	internal void SetFirstSource(PrimaryChild firstSource)
	{
		this.firstSource = firstSource;
	}

	internal SecondarySource GetSecondSource()
	{
		return secondSource;
	}

	internal void SetSecondSource(SecondarySource secondSource)
	{
		this.secondSource = secondSource;
	}

	public QualifiedName2[] GetTables()
	{
		List<QualifiedName2> list = new List<QualifiedName2>();
		// The first source is cast to INamed2, and the cast throws if the source does not
		// implement it. The second source is turned into a name by ModeNameConverter.
		list.Add(new QualifiedName2(StringTable5.Lookup(-844727135), (INamed2)firstSource));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844726284), ModeNameConverter.ToName(secondSource)));
		return list.ToArray();
	}

	public ChildNode[] GetGlyphs()
	{
		// Always returns a new empty array, never null.
		ChildNode[] array = new ChildNode[0];
		return array;
	}
}
