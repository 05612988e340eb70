/// <summary>
/// Value type pairing a PageLayoutInfo with a float spacing and an integer index.
/// </summary>
internal struct LayoutEntry

{
	internal PageLayoutInfo Layout;

	internal float Spacing;

	internal int Index;

}
