/// <summary>
/// Three break behaviours: Any is 0 and the default, then Block (1) and Flow (2).
/// </summary>
internal enum BreakBehavior
{
	Any,
	Block,
	Flow
}
