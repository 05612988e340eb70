/*
 * Exposes a flag and two child objects through IBlockProvider as a three-entry table in the order
 * flag, primary, tertiary, and reports no child nodes; each GetTables call builds a new array.
 */
using System.Collections.Generic;

internal sealed class ComplexDescriptor : IBlockProvider
{
	public QualifiedName2[] GetTables()
	{
		System.Collections.Generic.List<QualifiedName2> list = new System.Collections.Generic.List<QualifiedName2>();
		list.Add(new QualifiedName2(StringTable5.Lookup(-844727729), flag));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844727726), primary));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844727712), tertiary));
		return list.ToArray();
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[0];
	}

	private OptionFlag flag;

	private PrimaryChild primary;

	private TertiaryChild tertiary;
}
