/// <summary>
/// Two modes, Block as the default value 0 and Line as 1.
/// </summary>
internal enum LayoutMode : int
{
	Block = 0,
	Line = 1,
}
