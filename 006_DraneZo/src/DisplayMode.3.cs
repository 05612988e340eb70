/// <summary>
/// Three display kinds, with Any at zero and therefore the default value.
/// </summary>
internal enum DisplayMode
{
	Any = 0,
	Block = 1,
	Flow = 2
}
