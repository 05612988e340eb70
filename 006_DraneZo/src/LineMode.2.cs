/// <summary>
/// Two modes: Block at zero as the default, and Line at one.
/// </summary>
internal enum LineMode
{
	Block = 0,
	Line = 1
}
