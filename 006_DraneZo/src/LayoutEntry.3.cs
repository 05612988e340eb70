/// <summary>
/// Value type pairing a layout handle with a float scale and an int index.
/// </summary>
internal struct LayoutEntry
{
	internal LayoutHandle Handle;

	internal float Scale;

	internal int Index;
}
