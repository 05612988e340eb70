/*
 * Reports four fixed name/value pairs built from the style kind, the start and end page headers
 * and the value kind, and reports no glyphs. The two kinds default to Normal and Auto.
 */
using System.Collections.Generic;

internal sealed partial class AttributeList4 : IBlockProvider
{
	private PageHeader startHeader;
	private PageHeader endHeader;
	private StyleKind styleKind = StyleKind.Normal;
	private ValueKind valueKind = ValueKind.Auto;
	public AttributeList4()
	{
	}
	/// <summary>
	/// Order is fixed: style kind, start header, end header, value kind. Both kinds go through
	/// their converters to text, and the headers are cast to INamed2 and passed as they are.
	/// </summary>
	public QualifiedName2[] GetTables()
	{
		System.Collections.Generic.List<QualifiedName2> list = new System.Collections.Generic.List<QualifiedName2>();
		list.Add(new QualifiedName2(StringTable5.Lookup(-844726149), StyleKindConverter.KindToString(styleKind)));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844727532), (INamed2)startHeader));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844726271), (INamed2)endHeader));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844726255), KindConverter6.KindToString(valueKind)));
		return list.ToArray();
	}
	public ChildNode[] GetGlyphs()
	{
		// Always returns a new empty array, never null.
		return new ChildNode[0];
	}
}
