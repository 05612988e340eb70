/// <summary>
/// Resolves the start and the end of an lnm range to ActionType values.
/// </summary>
internal interface IRangeResolver
{
	ActionType ResolveStart(lnm range);

	ActionType ResolveEnd(lnm range);
}
