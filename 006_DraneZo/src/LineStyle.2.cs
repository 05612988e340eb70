/// <summary>
/// Two styles: Block is 0 and the default, and Line is 1.
/// </summary>
internal enum LineStyle
{
	Block,
	Line
}
