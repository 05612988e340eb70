/// <summary>
/// Three block styles, where Any has value 0 and is the default.
/// </summary>
internal enum BlockStyle
{
	Any,
	Block,
	Flow
}
