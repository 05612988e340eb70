/// <summary>
/// Enumeration of three break modes numbered from zero; Any, at zero, is the default value.
/// </summary>
internal enum BreakMode
{
	Any = 0,
	Block = 1,
	Flow = 2,
}
