/// <summary>
/// Two display modes; Block is zero, so it is the default value.
/// </summary>
internal enum DisplayMode
{
	Block,
	Line
}
