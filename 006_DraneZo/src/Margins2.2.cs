/// <summary>
/// Four mutable float margins: left, top, right and bottom.
/// </summary>
internal sealed class Margins2
{
	internal float Left;
	internal float Top;
	internal float Right;
	internal float Bottom;
}
