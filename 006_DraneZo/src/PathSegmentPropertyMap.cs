/// <summary>
/// Registers twenty named constants for PathSegment, holding 0 through 19 in order as bokn values.
/// It then adds two read-only properties that give the segment's type as a number and as a letter.
/// NamespaceUri is not overridden, so the base class supplies it.
/// </summary>
internal sealed class PathSegmentPropertyMap : BindingBase<PathSegment>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		// The same string-table entry also serves as PointYMap's NamespaceUri.
		return StringTable.xmn(-74637474);
	}

	protected override void MapProperties(BindingContext<PathSegment>.PropertyBuilder builder)
	{
		// Each fazj call pairs a string-table name with a fixed value, and the values rise by one
		// with each call, from 0.0 here to 19.0.
		builder.fazj(StringTable.xmn(-74641162), bokn(0.0));
		builder.fazj(StringTable.xmn(-74641384), bokn(1.0));
		builder.fazj(StringTable.xmn(-74641408), bokn(2.0));
		builder.fazj(StringTable.xmn(-74641367), bokn(3.0));
		builder.fazj(StringTable.xmn(-74641322), bokn(4.0));
		builder.fazj(StringTable.xmn(-74641281), bokn(5.0));
		builder.fazj(StringTable.xmn(-74641308), bokn(6.0));
		builder.fazj(StringTable.xmn(-74640508), bokn(7.0));
		builder.fazj(StringTable.xmn(-74640476), bokn(8.0));
		builder.fazj(StringTable.xmn(-74640392), bokn(9.0));
		builder.fazj(StringTable.xmn(-74640612), bokn(10.0));
		builder.fazj(StringTable.xmn(-74640634), bokn(11.0));
		builder.fazj(StringTable.xmn(-74640600), bokn(12.0));
		builder.fazj(StringTable.xmn(-74640564), bokn(13.0));
		builder.fazj(StringTable.xmn(-74640544), bokn(14.0));
		builder.fazj(StringTable.xmn(-74640762), bokn(15.0));
		builder.fazj(StringTable.xmn(-74640732), bokn(16.0));
		builder.fazj(StringTable.xmn(-74640641), bokn(17.0));
		builder.fazj(StringTable.xmn(-74640874), bokn(18.0));
		builder.fazj(StringTable.xmn(-74640851), bokn(19.0));
		builder.fazh(StringTable.xmn(-74640776), ValueKind.ReadOnly, GetPathSegType, null);
		builder.fazh(StringTable.xmn(-74640786), ValueKind.ReadOnly, GetPathSegTypeAsLetter, null);
	}

	private BindingValue GetPathSegType(PathSegment segment)
	{
		// PathSegType is boxed to object for fazb, while the letter form is passed unboxed.
		return fazb((object)segment.PathSegType);
	}

	private BindingValue GetPathSegTypeAsLetter(PathSegment segment)
	{
		return fazb(segment.PathSegTypeAsLetter);
	}
}
